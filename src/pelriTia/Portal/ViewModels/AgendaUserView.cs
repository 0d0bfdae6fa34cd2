using System.Collections.Generic;
using System.Linq;

namespace pelriTia.Portal.ViewModels
{
    public class AgendaUserView
    {
        public int UserRefId { get; set; }
        public List<AgendaView> AgendaList { get; set; }

        /// <summary>
        /// One agenda of each type in the list, in the order the types first appear, with the
        /// number of agendas of that type.
        /// </summary>
        public IEnumerable<AgendaView> GetDistinctAgendaTypes()
        {
            return (AgendaList ?? new List<AgendaView>()).GroupBy(agenda => agenda.TypeTitle)
                .Select(type => new AgendaView { TypeTitle = type.Key, AgendaPerTypeCount = type.Count() });
        }
    }
}
