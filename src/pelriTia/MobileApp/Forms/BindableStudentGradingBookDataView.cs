/*
 * Holds the plain server values of one grading row and turns them into the marks models each time
 * a model is read. Rows nest through SubCourseList, and two notifying properties drive the row's
 * expand arrow.
 */
using System.Collections.Generic;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// A course's marks or one marked element as the daily marks page shows it. Its range,
    /// marks entry, result and effort models are built here from the server's values.
    /// </summary>
    public class BindableStudentGradingBookDataView : BindableViewBase
    {
        /// <summary>
        /// These auto properties raise no change events, so a value changed after binding is not
        /// shown until the row is rebound.
        /// </summary>
        public string CurriculumName { get; set; }
        public string ElementName { get; set; }
        public int LevelNo { get; set; }
        public decimal LowerBound { get; set; }
        public decimal HigherBound { get; set; }
        public bool UseTextBox { get; set; }
        public decimal? Result { get; set; }
        public string Letter { get; set; }
        public string EffortsResult { get; set; }
        /// <summary>
        /// Starts as an empty list, so a row without sub-courses can be enumerated without a null
        /// check.
        /// </summary>
        public List<BindableStudentGradingBookDataView> SubCourseList { get; set; } = new List<BindableStudentGradingBookDataView>();

        /// <summary>
        /// Each of these four getters builds a fresh model on every read, so edits made to a
        /// returned model are not kept and do not reach the fields here.
        /// </summary>
        public MarksResultModel EffortsResultModel => new MarksResultModel { Result = EffortsResult };

        public MarksResultModel ResultModel => new MarksResultModel { Result = Result, Letter = Letter };

        public MarksEntryModel MarksEntryModel => new MarksEntryModel { UseTextBox = UseTextBox };

        public ElementPropertiesModel ElementPropertiesModel => new ElementPropertiesModel { LowerBound = LowerBound, HigherBound = HigherBound };

        /// <summary>
        /// Starts as the down arrow. Setting IsExpandMode does not change it, so the two are set
        /// separately.
        /// </summary>
        string _arrowImageSource = "down_arrow.png";
        public string ArrowImageSource
        {
            get => _arrowImageSource;
            set => this.RaiseAndSetIfChanged(ref _arrowImageSource, value);
        }

        bool _isExpandMode;
        public bool IsExpandMode
        {
            get => _isExpandMode;
            set => this.RaiseAndSetIfChanged(ref _isExpandMode, value);
        }
    }
}
