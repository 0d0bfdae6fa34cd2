/*
 * Holds the list of agenda users for the dashboard.
 */
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class DashboardView
    {
        public List<AgendaUserView> AgendaUsers { get; set; }
    }
}
