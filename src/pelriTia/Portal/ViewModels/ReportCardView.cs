/*
 * A report card's name and the URL to open it.
 */
namespace pelriTia.Portal.ViewModels
{
    public class ReportCardView
    {
        public string ReportCardName { get; set; }
        public string ReportCardUrl { get; set; }
    }
}
