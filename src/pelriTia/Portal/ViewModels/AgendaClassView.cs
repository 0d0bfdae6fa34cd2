/*
 * A class's id and name, for the agenda views.
 */
namespace pelriTia.Portal.ViewModels
{
    public class AgendaClassView
    {
        public int ClassId { get; set; }
        public string ClassName { get; set; }
    }
}
