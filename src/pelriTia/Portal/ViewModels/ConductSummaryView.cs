namespace pelriTia.Portal.ViewModels
{
    /// <summary>The points of one kind of conduct, as "Merit" or "Demerit".</summary>
    public class ConductSummaryView
    {
        public string Summary { get; set; }
        public int Points { get; set; }
    }
}
