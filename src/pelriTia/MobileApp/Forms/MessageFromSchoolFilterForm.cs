/*
 * Holds the date range that narrows the messages from school, and hands it back to the messages
 * page that opened it. The messages page creates this form with itself as the owner and presets
 * both dates. Search copies the dates onto that owner, tells it to reload its lists, and then
 * returns to it.
 */
using System;
using System.Reactive;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The dates that narrow the messages from school; Search hands them back to the messages
    /// page, which loads its lists for them.
    /// </summary>
    public class MessageFromSchoolFilterForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// The page that opened the filter. Search writes into it, so it must not be null when
        /// Search is pressed.
        /// </summary>
        private readonly MessageFromSchoolForm _messageForm;
        /// <summary>
        /// Both dates start at today, but the messages page overwrites them when it opens the
        /// filter. When no range has been chosen yet, FromDate becomes one month back and ToDate
        /// becomes today.
        /// </summary>
        private DateTime _fromDate = DateTime.Today;
        private DateTime _toDate = DateTime.Today;
        private bool _isDateVisible = true;

        #endregion Variable(s)

        #region Public Properties

        public ICommand SearchClickCommand { get; set; }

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

        public bool IsDateVisible
        {
            get { return _isDateVisible; }
            set { this.RaiseAndSetIfChanged(ref _isDateVisible, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public MessageFromSchoolFilterForm(MessageFromSchoolForm messageForm, IScreen hostscreen = null) : base(hostscreen)
        {
            _messageForm = messageForm;
            SearchClickCommand = new Command(OnSearchClicked);
        }

        #endregion Constructor(s)

        #region Command/Button Clicked(s)

        /// <summary>
        /// The dates are copied before LoadMessages so that its requests use them. The owner's
        /// lists keep loading in the background after the navigation back.
        /// </summary>
        private void OnSearchClicked()
        {
            _messageForm.FromDate = FromDate;
            _messageForm.ToDate = ToDate;
            _messageForm.LoadMessages();
            // ReactiveUI commands run only when their result is subscribed, so Subscribe is what
            // actually performs the navigation back.
            HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
        }

        #endregion Command/Button Clicked(s)
    }
}
