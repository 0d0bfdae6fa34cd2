namespace pelriTia.Portal.ViewModels
{
    /// <summary>A form that the school asks the parent to fill, for a child or once for the family.</summary>
    public class DataCollectionFormView
    {
        public int FormId { get; set; }
        public string FormTitle { get; set; }
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public bool FillDataPerFamily { get; set; }
        public bool IsSubmitted { get; set; }
    }
}
