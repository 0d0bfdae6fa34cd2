namespace pelriTia.Portal.ViewModels
{
    /// <summary>A child's time table: the file the school publishes with the week's periods.</summary>
    public class StudentTimeTableView
    {
        public string TimeTableFileName { get; set; }
        public string TimeTableFilePath { get; set; }
    }
}
