using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A course's marks, or one marked element of it (LevelNo 1 to 3, deeper ones are parts of
    /// the one above): its range, its result as a number or a letter, and the effort.
    /// </summary>
    public class StudentGradingBookDataView
    {
        public string CurriculumName { get; set; }
        public string ElementName { get; set; }
        public int LevelNo { get; set; }
        public decimal LowerBound { get; set; }
        public decimal HigherBound { get; set; }
        public bool UseTextBox { get; set; }
        public decimal? Result { get; set; }
        public string Letter { get; set; }
        public string EffortsResult { get; set; }
        public List<StudentGradingBookDataView> SubCourseList { get; set; } = new List<StudentGradingBookDataView>();
    }
}
