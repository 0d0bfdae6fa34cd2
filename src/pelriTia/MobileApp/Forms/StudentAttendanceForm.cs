/*
 * Shows and saves the attendance marks for one lesson. GetAttendanceEntries, called by the filter
 * after navigation, loads the attendance types, the comment choices and the entries. It maps the
 * entries to bindable views and gives each its comment list, late time, comment and type. A tap on
 * a mark moves through _typeList in the portal's order and posts the entry. The comment popup is
 * bound to this form itself, so its save command reads SelectedEntry. Every save sends the whole
 * entry as JSON inside the request URL.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using Newtonsoft.Json;
using pelriTia.Common.Helpers;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.PopUpViews;
using pelriTia.Portal.EditModels;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The teacher's marking list: the students of the chosen class (or course) and period on the
    /// chosen date. A tap on a student's mark moves it to the next attendance type and saves it;
    /// the comment popup saves a comment on the student's entry.
    /// </summary>
    public class StudentAttendanceForm : ViewModelBase
    {
        #region Variable(s)

        // A student marked late gets the time of arrival.
        private const string LateTypeId = "L";

        /// <summary>
        /// Loading and sorting replace the whole collection; entries are never added one by one.
        /// </summary>
        private ObservableCollection<BindableAttendanceEntryView> _attendanceEntries = new ObservableCollection<BindableAttendanceEntryView>();
        private BindableAttendanceEntryView _selectedEntry;
        /// <summary>
        /// Its order sets the tap cycle. It stays empty until the types load, and taps do nothing
        /// before then.
        /// </summary>
        private List<BindableAttendanceTypeView> _typeList = new List<BindableAttendanceTypeView>();
        private bool _noDataExist;
        /// <summary>
        /// Starts ascending, so the first sort tap flips to descending.
        /// </summary>
        private bool _isSortedDescending;
        private string _imageSource = "sort_ascending.png";

        #endregion Variable(s)

        #region Command(s)

        public ICommand AttendanceTypeClickCommand { get; set; }

        public ICommand CommentClickCommand { get; set; }

        public ICommand SaveCommentClickCommand { get; set; }

        public ICommand SortByTapCommand { get; set; }

        public ICommand FilterClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public ObservableCollection<BindableAttendanceEntryView> AttendanceEntries
        {
            get { return _attendanceEntries; }
            set { this.RaiseAndSetIfChanged(ref _attendanceEntries, value); }
        }

        public BindableAttendanceEntryView SelectedEntry
        {
            get { return _selectedEntry; }
            set { this.RaiseAndSetIfChanged(ref _selectedEntry, value); }
        }

        public bool NoDataExist
        {
            get { return _noDataExist; }
            set { this.RaiseAndSetIfChanged(ref _noDataExist, value); }
        }

        public string ImageSource
        {
            get { return _imageSource; }
            set { this.RaiseAndSetIfChanged(ref _imageSource, value); }
        }

        public string NoDataFound { get; set; } = TextResource.StudentAttendanceNoDataText;

        public DateTime AttendanceDate { get; set; }

        public string SelectedDate => AttendanceDate.ToString("dd MMM yyyy");

        public PickListItem SelectedClass { get; set; }

        public PickListItem SelectedCourse { get; set; }

        public PickListItem SelectedPeriod { get; set; }

        public bool IsArabic { get; set; }

        #endregion Public Properties

        #region Constructor(s)

        public StudentAttendanceForm(IScreen hostscreen = null) : base(hostscreen)
        {
            AttendanceTypeClickCommand = new Command<BindableAttendanceEntryView>(AttendanceTypeClicked);
            // The entry is stored before the popup opens, because the popup's save works on
            // SelectedEntry, not on a parameter.
            CommentClickCommand = new Command<BindableAttendanceEntryView>(async entry =>
            {
                SelectedEntry = entry;
                await PopupNavigation.Instance.PushAsync(new StudentCommentPopup { BindingContext = this }, true);
            });
            SaveCommentClickCommand = new Command(SaveCommentClicked);
            SortByTapCommand = new Command(SortByTapped);
            // Going back returns to the filter page that opened this list.
            FilterClickCommand = new Command(() => HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe());
        }

        #endregion Constructor(s)

        #region Public Method(s)

        /// <summary>The attendance types and comments, then the students with their marks.</summary>
        public async void GetAttendanceEntries()
        {
            try
            {
                // Types and comments load before the entries, because each entry is matched
                // against them.
                _typeList = await ApiHelper.GetObject<List<BindableAttendanceTypeView>>(TextResource.AttendanceTypeListApiUrl, false, true, false,
                    ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<BindableAttendanceTypeView>();
                var comments = await ApiHelper.GetObject<List<PickListItem>>(TextResource.AttendanceCommentListApiUrl, false, false, false,
                    ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<PickListItem>();
                var entries = await ApiHelper.GetObject<List<AttendanceEntryView>>(string.Format(TextResource.AttendanceEntriesApiUrl,
                    SelectedClass?.ItemId, SelectedCourse?.ItemId, SelectedPeriod?.ItemId, AttendanceDate.ToString("yyyy-MM-dd"), IsArabic),
                    false, false, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<AttendanceEntryView>();
                var bindableEntries = Mapper.Map<List<BindableAttendanceEntryView>>(entries);
                foreach (var entry in bindableEntries)
                {
                    entry.AttendanceCommentList = comments;
                    // A null LateTime, or one that doesn't parse as a time, becomes zero, which
                    // SetType reads as no time chosen yet.
                    entry.SelectedTime = TimeSpan.TryParse(entry.LateTime, out var lateTime) ? lateTime : TimeSpan.Zero;
                    // Matched as text, e.g. comment id 3 finds the comment whose ItemId is "3".
                    entry.SelectedComment = comments.FirstOrDefault(c => c.ItemId == entry.AttendanceCommentId?.ToString());
                    // An unknown or missing type falls back to the first type, so each entry shows
                    // a mark when any type exists; SetType also fills the time for a late mark.
                    SetType(entry, _typeList.FirstOrDefault(t => t.ItemId == entry.AttendanceTypeId) ?? _typeList.FirstOrDefault());
                }
                AttendanceEntries = new ObservableCollection<BindableAttendanceEntryView>(bindableEntries);
                // True when the portal sent no students.
                NoDataExist = AttendanceEntries.Count == 0;
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Method(s)

        #region Command/Button Clicked(s)

        /// <summary>Moves the student's mark to the next attendance type and saves it.</summary>
        private async void AttendanceTypeClicked(BindableAttendanceEntryView entry)
        {
            if (entry == null || _typeList.Count == 0)
                return;
            // Moves to the next type and wraps at the end: with three types, index 2 goes to 0. A
            // type not in the list gives IndexOf -1, so the entry goes to index 0.
            SetType(entry, _typeList[(_typeList.IndexOf(entry.SelectedType) + 1) % _typeList.Count]);
            // Saved without a message, but the portal's message still shows when it refuses.
            await SaveEntry(entry, false);
        }

        /// <summary>Stores the chosen comment (or the written one for "Other") on the entry and saves it.</summary>
        private async void SaveCommentClicked()
        {
            var entry = SelectedEntry;
            if (entry == null)
                return;
            // No comment, or one whose ItemId isn't a number, stores a null id.
            entry.AttendanceCommentId = int.TryParse(entry.SelectedComment?.ItemId, out var commentId) ? commentId : (int?)null;
            // Written text is kept only while IsOtherComment is set, so choosing another comment
            // drops the text before the save.
            if (!entry.IsOtherComment)
                entry.OtherComments = null;
            // The popup closes first; this save always shows the portal's message.
            await PopupNavigation.Instance.PopAsync(true);
            await SaveEntry(entry, true);
        }

        private void SortByTapped()
        {
            // Each tap flips the order and its icon; the list is rebuilt sorted by
            // StudentShortName.
            _isSortedDescending = !_isSortedDescending;
            ImageSource = _isSortedDescending ? "sort_descending.png" : "sort_ascending.png";
            var sorted = _isSortedDescending ? AttendanceEntries.OrderByDescending(e => e.StudentShortName) : AttendanceEntries.OrderBy(e => e.StudentShortName);
            AttendanceEntries = new ObservableCollection<BindableAttendanceEntryView>(sorted.ToList());
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        private static void SetType(BindableAttendanceEntryView entry, BindableAttendanceTypeView type)
        {
            entry.SelectedType = type;
            entry.AttendanceTypeId = type?.ItemId;
            // Only the type whose id is LateTypeId shows a time; a null type clears the id and
            // hides the time.
            entry.IsTimeVisible = type?.ItemId == LateTypeId;
            // A late mark with no time yet gets the current hour and minute, with seconds dropped,
            // e.g. 08:47:31 gives 08:47:00. A time already set is kept.
            if (entry.IsTimeVisible && entry.SelectedTime == TimeSpan.Zero)
                entry.SelectedTime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0);
        }

        /// <summary>
        /// Posts the student's entry for the date, class and period. The portal's message is shown
        /// when it refuses, and after a comment is saved.
        /// </summary>
        private async Task SaveEntry(BindableAttendanceEntryView entry, bool showMessage)
        {
            try
            {
                // The time is sent as hours and minutes only for a late mark, e.g. 08:47:00 gives
                // "08:47", and is cleared for any other type.
                entry.LateTime = entry.IsTimeVisible ? entry.SelectedTime.ToString(@"hh\:mm") : null;
                // AutoMapper copies the bindable entry into the edit model. That model is
                // serialized and escaped into the URL along with the date and the class, course
                // and period ids.
                var details = Mapper.Map<AttendanceDetailsEdit>(entry);
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveAttendanceApiUrl,
                    AppSettings.Current.UserRefId, AttendanceDate.ToString("yyyy-MM-dd"), SelectedClass?.ItemId, SelectedCourse?.ItemId,
                    SelectedPeriod?.ItemId, Uri.EscapeDataString(JsonConvert.SerializeObject(details))), AppSettings.Current.ApiUrl);
                if (showMessage || !result.Success)
                    await HelperMethods.ShowAlert(PageTitle, result.Message);
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Method(s)
    }
}
