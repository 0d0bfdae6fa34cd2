/*
 * A report card term, by its id and name.
 */
namespace pelriTia.Portal.ViewModels
{
    public class ReportCardTermView
    {
        public int TermId { get; set; }
        public string TermName { get; set; }
    }
}
