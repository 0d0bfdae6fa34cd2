/*
 * Gathers the date, grade, class or course, and period whose attendance will be marked, then opens
 * StudentAttendanceForm. InitializePage checks the starting date and loads the grades. After that,
 * each picker change clears the choices below it and loads the next list from the portal: a grade
 * loads classes (and courses for an elective), a class or course loads periods, and a date
 * rechecks the holiday and the periods. SearchClicked sets one error flag per missing choice and
 * navigates only when no flag is set and the date is not a holiday. A failed load shows the error
 * and gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The teacher's choice of date, grade, class (or, for an elective, course) and period whose
    /// attendance to mark; its search opens the marking list.
    /// </summary>
    public class StudentAttendanceFilterForm : ViewModelBase
    {
        #region Variable(s)

        private List<PickListItem> _gradeList = new List<PickListItem>();
        private List<PickListItem> _classList = new List<PickListItem>();
        private List<PickListItem> _courseList = new List<PickListItem>();
        private List<PickListItem> _periodList = new List<PickListItem>();
        private PickListItem _selectedGrade;
        private PickListItem _selectedClass;
        private PickListItem _selectedCourse;
        private PickListItem _selectedPeriod;
        /// <summary>
        /// Starts at today, the same day MaxDate is fixed to when the form is built.
        /// </summary>
        private DateTime _selectedDate = DateTime.Today;
        private bool _isElective;
        private bool _isHolidayDateVisible;
        private bool _isGradeErrVisible;
        private bool _isClassErrVisible;
        private bool _isCourseErrVisible;
        private bool _isPeriodErrVisible;

        #endregion Variable(s)

        #region Command(s)

        public ICommand DateSelectionChangeCommand { get; set; }

        public ICommand ElectiveCheckboxChangeCommand { get; set; }

        public ICommand GradePickerChangeCommand { get; set; }

        public ICommand ClassPickerChangeCommand { get; set; }

        public ICommand CoursePickerChangeCommand { get; set; }

        public ICommand SearchClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public List<PickListItem> GradeList { get => _gradeList; set => this.RaiseAndSetIfChanged(ref _gradeList, value); }
        public List<PickListItem> ClassList { get => _classList; set => this.RaiseAndSetIfChanged(ref _classList, value); }
        public List<PickListItem> CourseList { get => _courseList; set => this.RaiseAndSetIfChanged(ref _courseList, value); }
        public List<PickListItem> PeriodList { get => _periodList; set => this.RaiseAndSetIfChanged(ref _periodList, value); }
        public PickListItem SelectedGrade { get => _selectedGrade; set => this.RaiseAndSetIfChanged(ref _selectedGrade, value); }
        public PickListItem SelectedClass { get => _selectedClass; set => this.RaiseAndSetIfChanged(ref _selectedClass, value); }
        public PickListItem SelectedCourse { get => _selectedCourse; set => this.RaiseAndSetIfChanged(ref _selectedCourse, value); }
        public PickListItem SelectedPeriod { get => _selectedPeriod; set => this.RaiseAndSetIfChanged(ref _selectedPeriod, value); }
        public DateTime SelectedDate { get => _selectedDate; set => this.RaiseAndSetIfChanged(ref _selectedDate, value); }
        public DateTime MaxDate { get; } = DateTime.Today;
        public bool IsElective { get => _isElective; set => this.RaiseAndSetIfChanged(ref _isElective, value); }
        /// <summary>
        /// Passed on to the marking list and into its entries request; a plain property with no
        /// change notice.
        /// </summary>
        public bool IsArabic { get; set; }
        public bool IsHolidayDateVisible { get => _isHolidayDateVisible; set => this.RaiseAndSetIfChanged(ref _isHolidayDateVisible, value); }
        public bool IsGradeErrVisible { get => _isGradeErrVisible; set => this.RaiseAndSetIfChanged(ref _isGradeErrVisible, value); }
        public bool IsClassErrVisible { get => _isClassErrVisible; set => this.RaiseAndSetIfChanged(ref _isClassErrVisible, value); }
        public bool IsCourseErrVisible { get => _isCourseErrVisible; set => this.RaiseAndSetIfChanged(ref _isCourseErrVisible, value); }
        public bool IsPeriodErrVisible { get => _isPeriodErrVisible; set => this.RaiseAndSetIfChanged(ref _isPeriodErrVisible, value); }

        // Where the Class, Period and Course blocks stand in the filter's grid: Class beside
        // Grade, Period under Grade and Course under Class.
        public int GridClassColumn => 2;
        public int GridClassLabelRow => 3;
        public int GridClassPickerRow => 4;
        public int GridClassErrorRow => 5;
        public int GridPeriodColumn => 0;
        /// <summary>
        /// Period and Course share rows 6 to 8; each block holds label, picker and error rows in
        /// that order.
        /// </summary>
        public int GridPeriodLabelRow => 6;
        public int GridPeriodPickerRow => 7;
        public int GridPeriodErrorRow => 8;
        public int GridCourseColumn => 2;
        public int GridCourseLabelRow => 6;
        public int GridCoursePickerRow => 7;
        public int GridCourseErrorRow => 8;

        #endregion Public Properties

        #region Constructor(s)

        public StudentAttendanceFilterForm(IScreen hostscreen = null) : base(hostscreen)
        {
            // The holiday check runs before the periods reload, and the periods are loaded for the
            // new date.
            DateSelectionChangeCommand = new Command(async () => { await CheckHoliday(); await GetPeriodList(); });
            // Clears the course, then loads courses for the chosen grade only when elective; with
            // the box unchecked, the null URL makes GetList return an empty list.
            ElectiveCheckboxChangeCommand = new Command(async () => { SelectedCourse = null; CourseList = await GetList(IsElective ? string.Format(TextResource.AttendanceCourseListApiUrl, AppSettings.Current.UserRefId, SelectedGrade?.ItemId) : null); });
            GradePickerChangeCommand = new Command(GradeChanged);
            // Picking a class or a course hides its error and reloads periods, which also clears
            // the chosen period.
            ClassPickerChangeCommand = new Command(async () => { IsClassErrVisible = false; await GetPeriodList(); });
            CoursePickerChangeCommand = new Command(async () => { IsCourseErrVisible = false; await GetPeriodList(); });
            SearchClickCommand = new Command(SearchClicked);
        }

        #endregion Constructor(s)

        #region Public Method(s)

        /// <summary>Today, whether it is a holiday, and the teacher's grades.</summary>
        public async void InitializePage()
        {
            // The holiday flag for the starting date is set before the grades arrive.
            await CheckHoliday();
            GradeList = await GetList(string.Format(TextResource.AttendanceGradeListApiUrl, AppSettings.Current.UserRefId));
        }

        #endregion Public Method(s)

        #region Command/Button Clicked(s)

        /// <summary>
        /// Clears class, course and period and empties the period list before the fetch, so no
        /// choice from the old grade remains with the new one.
        /// </summary>
        private async void GradeChanged()
        {
            IsGradeErrVisible = false;
            SelectedClass = null;
            SelectedCourse = null;
            SelectedPeriod = null;
            PeriodList = new List<PickListItem>();
            ClassList = await GetList(string.Format(TextResource.AttendanceClassListApiUrl, AppSettings.Current.UserRefId, SelectedGrade?.ItemId));
            // Courses are fetched only for an elective.
            if (IsElective)
                CourseList = await GetList(string.Format(TextResource.AttendanceCourseListApiUrl, AppSettings.Current.UserRefId, SelectedGrade?.ItemId));
        }

        /// <summary>
        /// A grade, a class (a course for an elective) and a period are needed, on a day that is
        /// not a holiday, before the marking list opens.
        /// </summary>
        private void SearchClicked()
        {
            // All four flags are set before the test, so every missing choice shows its error at
            // once. For an elective the class flag stays off and the course flag can turn on;
            // otherwise the reverse.
            IsGradeErrVisible = SelectedGrade == null;
            IsClassErrVisible = !IsElective && SelectedClass == null;
            IsCourseErrVisible = IsElective && SelectedCourse == null;
            IsPeriodErrVisible = SelectedPeriod == null;
            if (IsHolidayDateVisible || IsGradeErrVisible || IsClassErrVisible || IsCourseErrVisible || IsPeriodErrVisible)
                return;
            // Only one of class or course is passed, chosen by IsElective; the other goes as null.
            var screen = new StudentAttendanceForm(HostScreen)
            {
                PageTitle = PageTitle,
                BackVisible = true,
                AttendanceDate = SelectedDate,
                SelectedClass = IsElective ? null : SelectedClass,
                SelectedCourse = IsElective ? SelectedCourse : null,
                SelectedPeriod = SelectedPeriod,
                IsArabic = IsArabic
            };
            // Navigation starts first; GetAttendanceEntries then loads the list without being
            // awaited, so the page can show empty until the entries arrive.
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
            screen.GetAttendanceEntries();
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        private async Task CheckHoliday()
        {
            try
            {
                // The date goes in yyyy-MM-dd form; a failed check shows the error and leaves the
                // flag as it was.
                IsHolidayDateVisible = await ApiHelper.GetObject<bool>(string.Format(TextResource.AttendanceHolidayApiUrl, SelectedDate.ToString("yyyy-MM-dd")),
                    false, false, false, ApiHelper.CacheTypeParam.CachingDisabled);
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>The periods of the chosen class (or course) on the chosen date.</summary>
        private async Task GetPeriodList()
        {
            // The period is cleared before any reload, since its id belongs to the old class,
            // course or date.
            SelectedPeriod = null;
            // Only the id that fits the mode is kept; with neither chosen, GetList gets null and
            // the list empties without a request.
            var classId = IsElective ? null : SelectedClass?.ItemId;
            var courseId = IsElective ? SelectedCourse?.ItemId : null;
            PeriodList = await GetList(classId == null && courseId == null ? null : string.Format(TextResource.AttendancePeriodListApiUrl,
                classId, courseId, SelectedDate.ToString("yyyy-MM-dd")));
        }

        /// <summary>A pick list from the portal; no route, an empty list.</summary>
        private async Task<List<PickListItem>> GetList(string url)
        {
            try
            {
                // A null URL means there is nothing to ask for. A null answer from the portal also
                // becomes an empty list, so the bound pickers never get null.
                if (url != null)
                    return await ApiHelper.GetObject<List<PickListItem>>(url, false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<PickListItem>();
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
            // Reached on a null URL and after a failure.
            return new List<PickListItem>();
        }

        #endregion Private Method(s)
    }
}
