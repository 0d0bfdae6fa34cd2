using System.Collections.Generic;
using pelriTia.MobileApp.PageModels;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A child's cashless card: its balance, daily limit, minimum balance and statement.
    /// </summary>
    public class CampusKeyView
    {
        public string CardNumber { get; set; }
        public decimal Balance { get; set; }
        public decimal DailyLimit { get; set; }
        public decimal MinimumBalance { get; set; }
        public List<StatementLineItem> StatementLines { get; set; }
    }
}
