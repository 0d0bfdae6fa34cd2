/*
 * Edits the attendance page's term and date range on a separate screen and leaves the page alone
 * until the user searches. The constructor copies the page's title, term list, selected term and
 * dates from the AttendanceForm it is given. After that, the bound properties change only this
 * form's own fields. On search, the three chosen values are written back to that AttendanceForm,
 * the router navigates back, and the page's GetAttendancePage is called to reload with them.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Windows.Input;
using pelriTia.Common.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The term and dates of the child's attendance; its search reloads the attendance page.</summary>
    public class AttendancePageFilterForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// The page whose filter is edited here. It must not be null, because the constructor reads
        /// its properties at once.
        /// </summary>
        private readonly AttendanceForm _attendanceForm;
        private PickListItem _selectedTerm;
        private DateTime _fromDate;
        private DateTime _toDate;

        #endregion Variable(s)

        #region Command(s)

        public ICommand SearchClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public List<PickListItem> TermList { get; set; }

        public PickListItem SelectedTerm
        {
            get { return _selectedTerm; }
            set { this.RaiseAndSetIfChanged(ref _selectedTerm, value); }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set { this.RaiseAndSetIfChanged(ref _fromDate, value); }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { this.RaiseAndSetIfChanged(ref _toDate, value); }
        }

        public bool IsDateVisible { get; set; } = true;

        #endregion Public Properties

        #region Constructor(s)

        public AttendancePageFilterForm(AttendanceForm attendanceForm, IScreen hostscreen = null) : base(hostscreen)
        {
            _attendanceForm = attendanceForm;
            PageTitle = attendanceForm.PageTitle;
            BackVisible = true;
            TermList = attendanceForm.TermList;
            SelectedTerm = attendanceForm.SelectedTerm;
            FromDate = attendanceForm.FromDate;
            ToDate = attendanceForm.ToDate;
            SearchClickCommand = new Command(SearchClicked);
        }

        #endregion Constructor(s)

        #region Command/Button Clicked(s)

        private void SearchClicked()
        {
            _attendanceForm.SelectedTerm = SelectedTerm;
            _attendanceForm.FromDate = FromDate;
            _attendanceForm.ToDate = ToDate;
            // Execute on a ReactiveCommand returns a cold observable, so without Subscribe the
            // back navigation would never run.
            HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
            _attendanceForm.GetAttendancePage();
        }

        #endregion Command/Button Clicked(s)
    }
}
