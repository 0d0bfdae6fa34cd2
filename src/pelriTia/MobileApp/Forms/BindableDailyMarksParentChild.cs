using System.Collections.Generic;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>One row of the daily marks list: a course's marks over its marked elements.</summary>
    public class BindableDailyMarksParentChild : BindableViewBase
    {
        public BindableStudentGradingBookDataView ParentMarksData { get; set; }
        public List<BindableStudentGradingBookDataView> SubCourseList { get; set; }
        public MarksEntryModel MarksEntryModel => ParentMarksData.MarksEntryModel;
    }
}
