/*
 * Lets the user pick a term and a course for the daily marks page. The constructor starts loading
 * both pick lists for the selected child. The search command checks that both pickers have a
 * choice. It then writes the chosen ids onto the DailyMarksForm it was given, asks that form to
 * reload, and navigates back to it. The lists and indexes are bound to pickers, and the two error
 * flags drive the messages shown beneath them.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Windows.Input;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The daily marks filter: the child's terms and courses from the portal; its search, with
    /// both chosen, loads the marks of that term and course on the daily marks page.
    /// </summary>
    public class DailyMarksFilterForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// The page that opened this filter; SearchClicked writes TermId and CourseId into it and
        /// uses it without a null check.
        /// </summary>
        private readonly DailyMarksForm _dailyMarksForm;
        private IList<PickListItem> _termList = new List<PickListItem>();
        private IList<PickListItem> _courseList = new List<PickListItem>();
        /// <summary>
        /// -1 means nothing is chosen, and SearchClicked treats any negative index as a missing
        /// choice.
        /// </summary>
        private int _selectedTermIndex = -1;
        private int _selectedCourseIndex = -1;
        private bool _isTermErrVisible;
        private bool _isCourseErrVisible;

        #endregion Variable(s)

        #region Command(s)

        public ICommand SearchClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public IList<PickListItem> TermList
        {
            get { return _termList; }
            set { this.RaiseAndSetIfChanged(ref _termList, value); }
        }

        public IList<PickListItem> CourseList
        {
            get { return _courseList; }
            set { this.RaiseAndSetIfChanged(ref _courseList, value); }
        }

        public int SelectedTermIndex
        {
            get { return _selectedTermIndex; }
            set { this.RaiseAndSetIfChanged(ref _selectedTermIndex, value); }
        }

        public int SelectedCourseIndex
        {
            get { return _selectedCourseIndex; }
            set { this.RaiseAndSetIfChanged(ref _selectedCourseIndex, value); }
        }

        public bool IsTermErrVisible
        {
            get { return _isTermErrVisible; }
            set { this.RaiseAndSetIfChanged(ref _isTermErrVisible, value); }
        }

        public bool IsCourseErrVisible
        {
            get { return _isCourseErrVisible; }
            set { this.RaiseAndSetIfChanged(ref _isCourseErrVisible, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        /// <summary>The search loads its marks on dailyMarksForm, the page it came from.</summary>
        public DailyMarksFilterForm(DailyMarksForm dailyMarksForm, IScreen hostscreen = null) : base(hostscreen)
        {
            _dailyMarksForm = dailyMarksForm;
            SearchClickCommand = new Command(SearchClicked);
            GetFilterLists();
        }

        #endregion Constructor(s)

        #region Command/Button Clicked(s)

        private void SearchClicked()
        {
            // Both flags are set before returning, so every missing choice is shown at once; with
            // neither chosen, both messages appear.
            IsTermErrVisible = SelectedTermIndex < 0;
            IsCourseErrVisible = SelectedCourseIndex < 0;
            if (IsTermErrVisible || IsCourseErrVisible)
                return;

            // The picker index points into the list loaded by GetFilterLists, and the item's
            // ItemId is what the marks request needs.
            _dailyMarksForm.TermId = TermList[SelectedTermIndex].ItemId;
            _dailyMarksForm.CourseId = CourseList[SelectedCourseIndex].ItemId;
            // The reload starts on the existing DailyMarksForm before going back to it; the call
            // is not awaited, so the marks may arrive after navigation.
            _dailyMarksForm.GetStudentData();
            // The ReactiveUI command's observable only runs once it is subscribed, so Subscribe is
            // what performs the navigation.
            HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        /// <summary>Loads the terms and courses of AppSettings.Current.SelectedStudent.</summary>
        private async void GetFilterLists()
        {
            try
            {
                // With no selected child, ?. gives null, and string.Format puts empty text into
                // the address.
                var studentId = AppSettings.Current.SelectedStudent?.ItemId;
                // A null answer becomes an empty list, so the pickers always bind to a list. Terms
                // are awaited before courses, so the two load one after the other.
                TermList = await ApiHelper.GetObject<List<PickListItem>>(string.Format(TextResource.DailyMarksTermListApiUrl, studentId),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<PickListItem>();
                CourseList = await ApiHelper.GetObject<List<PickListItem>>(string.Format(TextResource.DailyMarksCourseListApiUrl, studentId),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<PickListItem>();
            }
            catch (Exception ex)
            {
                // One catch covers both requests, so a failed term request also leaves the courses
                // unloaded.
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Method(s)
    }
}
