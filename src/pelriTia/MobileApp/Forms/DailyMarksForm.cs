/*
 * Shows the selected child's daily marks as a list of courses, and each course can expand to show
 * its marked elements. The constructor wires the commands and subscribes to a swipe message that
 * opens the side menu. It then loads marks while TermId and CourseId are still null.
 * DailyMarksFilterForm later sets those ids and calls GetStudentData again. Each load replaces the
 * whole list and recomputes the no-record message and whether the efforts column shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The selected child's daily marks from the portal, a row for each course whose tap shows
    /// its marked elements; at first all courses, then the term and course that the filter page
    /// asks for. Choosing another child loads that child's.
    /// </summary>
    public class DailyMarksForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// This collection is replaced on every load rather than cleared, and the setter's change
        /// notice rebinds the list.
        /// </summary>
        private ObservableCollection<BindableDailyMarksParentChild> _dailyMarksParentChildList = new ObservableCollection<BindableDailyMarksParentChild>();
        private BindableDailyMarksParentChild _selectedMarks;
        private bool _isNoRecordMsg;
        private bool _isEffortVisible;
        /// <summary>
        /// Starts true, so the search button shows; no code here changes it.
        /// </summary>
        private bool _searchOptionVisibility = true;

        #endregion Variable(s)

        #region Command(s)

        public ICommand ExpandClickCommand { get; set; }

        public ICommand ListTappedCommand { get; set; }

        public ICommand SearchClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public ObservableCollection<BindableDailyMarksParentChild> DailyMarksParentChildList
        {
            get { return _dailyMarksParentChildList; }
            set { this.RaiseAndSetIfChanged(ref _dailyMarksParentChildList, value); }
        }

        public BindableDailyMarksParentChild SelectedMarks
        {
            get { return _selectedMarks; }
            set { this.RaiseAndSetIfChanged(ref _selectedMarks, value); }
        }

        public bool IsNoRecordMsg
        {
            get { return _isNoRecordMsg; }
            set { this.RaiseAndSetIfChanged(ref _isNoRecordMsg, value); }
        }

        public string NoDataFound => TextResource.NoDailyMarksFoundText;

        /// <summary>The efforts column shows when a course or element of the list has an effort.</summary>
        public bool IsEffortVisible
        {
            get { return _isEffortVisible; }
            set { this.RaiseAndSetIfChanged(ref _isEffortVisible, value); }
        }

        public bool SearchOptionVisibility
        {
            get { return _searchOptionVisibility; }
            set { this.RaiseAndSetIfChanged(ref _searchOptionVisibility, value); }
        }

        /// <summary>The term and course chosen on the filter page; none at first.</summary>
        public string TermId { get; set; }

        /// <summary>
        /// Like TermId, this goes into the marks request, where null becomes empty text.
        /// </summary>
        public string CourseId { get; set; }

        #endregion Public Properties

        #region Constructor(s)

        public DailyMarksForm(IScreen hostscreen = null) : base(hostscreen)
        {
            ExpandClickCommand = new Command<BindableDailyMarksParentChild>(ExpandCollapseClicked);
            ListTappedCommand = new Command<BindableDailyMarksParentChild>(ListTapped);
            SearchClickCommand = new Command(SearchClicked);
            // Subscribes to the named swipe message sent with a string sender; each such message
            // calls SideMenuClicked.
            MessagingCenter.Subscribe<string>("", "ListViewRightSwipeDailyMarks", async (argumentDailyMarks) => { await SideMenuClicked(); });
            // On this first load TermId and CourseId are null, so the request carries an empty
            // term and course.
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the marks of AppSettings.Current.SelectedStudent for TermId and CourseId.</summary>
        public override async void GetStudentData()
        {
            try
            {
                // The format arguments are the child, the term and the course, in that order.
                var marks = await ApiHelper.GetObject<List<StudentGradingBookDataView>>(string.Format(TextResource.DailyMarksApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId, TermId, CourseId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // Each portal row is mapped to its bindable type, then wrapped as a parent row
                // whose children are that course's SubCourseList. A null answer becomes an empty
                // list, which shows the no-record message.
                DailyMarksParentChildList = new ObservableCollection<BindableDailyMarksParentChild>(
                    Mapper.Map<List<BindableStudentGradingBookDataView>>(marks ?? new List<StudentGradingBookDataView>())
                        .Select(course => new BindableDailyMarksParentChild { ParentMarksData = course, SubCourseList = course.SubCourseList }));
                IsNoRecordMsg = DailyMarksParentChildList.Count == 0;
                // The column shows if any course or any of its elements has non-empty effort text;
                // one element with an effort among ten blank courses is enough.
                IsEffortVisible = DailyMarksParentChildList.Any(row => !string.IsNullOrEmpty(row.ParentMarksData.EffortsResult)
                    || row.SubCourseList.Any(element => !string.IsNullOrEmpty(element.EffortsResult)));
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Command/Button Clicked(s)

        /// <summary>Shows or hides the marked elements of the course.</summary>
        private void ExpandCollapseClicked(BindableDailyMarksParentChild marks)
        {
            // A null command parameter does nothing.
            if (marks == null)
                return;
            marks.ParentMarksData.IsExpandMode = !marks.ParentMarksData.IsExpandMode;
            // The arrow follows the new state: expanded gives up_arrow.png and collapsed gives
            // down_arrow.png.
            marks.ParentMarksData.ArrowImageSource = marks.ParentMarksData.IsExpandMode ? "up_arrow.png" : "down_arrow.png";
        }

        private void ListTapped(BindableDailyMarksParentChild marks)
        {
            ExpandCollapseClicked(marks);
            // Clearing the selection lets the same course be tapped again.
            SelectedMarks = null;
        }

        private void SearchClicked()
        {
            // Passes itself, so the filter page writes its choices into this instance and reloads
            // it. The filter page keeps this page's title and shows a back button.
            var screen = new DailyMarksFilterForm(this, HostScreen) { PageTitle = PageTitle, BackVisible = true };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
        }

        #endregion Command/Button Clicked(s)
    }
}
