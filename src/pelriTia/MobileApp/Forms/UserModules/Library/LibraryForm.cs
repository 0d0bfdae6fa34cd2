/*
 * Loads the selected child's current loans and loan history from the portal when the form is
 * built, and keeps them as two lists behind two tabs. The tab commands flip IsCurrent and
 * IsHistory together, so one tab is lit and the other dimmed. Both expand commands share one
 * handler that toggles a loan's details row and its arrow. After each load the two no-record flags
 * are set from the list counts, whether the load succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Library
{
    /// <summary>
    /// The selected child's library: the books on loan now ("Current Holdings") and the loans of
    /// the past ("History"); a tap on a loan shows its details.
    /// </summary>
    public class LibraryForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Both lists start empty, not null, so the counts read after a failed load still work.
        /// </summary>
        IList<BindableLibraryView> _libraryList = new List<BindableLibraryView>();
        IList<BindableLibraryView> _libraryHistoryList = new List<BindableLibraryView>();
        BindableLibraryView _selectedLibraryList;
        BindableLibraryView _selectedHistoryLibraryList;
        /// <summary>
        /// The current-holdings tab is the one shown first; history starts off.
        /// </summary>
        bool _isCurrent = true;
        bool _isHistory;
        bool _isNoRecordLibrary;
        bool _isNoRecordHistory;
        string _noDataFound = TextResource.NoLibraryRecordText;

        #endregion Variable(s)

        #region Command(s)

        public ICommand CurrentCommand { get; set; }
        public ICommand HistoryCommand { get; set; }
        public ICommand CurrentExpandCollapseClickCommand { get; set; }
        public ICommand HistoryExpandCollapseClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public IList<BindableLibraryView> LibraryList
        {
            get => _libraryList;
            set => this.RaiseAndSetIfChanged(ref _libraryList, value);
        }

        public IList<BindableLibraryView> LibraryHistoryList
        {
            get => _libraryHistoryList;
            set => this.RaiseAndSetIfChanged(ref _libraryHistoryList, value);
        }

        public BindableLibraryView SelectedLibraryList
        {
            get => _selectedLibraryList;
            set => this.RaiseAndSetIfChanged(ref _selectedLibraryList, value);
        }

        public BindableLibraryView SelectedHistoryLibraryList
        {
            get => _selectedHistoryLibraryList;
            set => this.RaiseAndSetIfChanged(ref _selectedHistoryLibraryList, value);
        }

        public bool IsCurrent
        {
            get => _isCurrent;
            set
            {
                // The opacity is computed from this flag, so its change must be announced by hand
                // or the tab button keeps its old look.
                this.RaiseAndSetIfChanged(ref _isCurrent, value);
                this.RaisePropertyChanged(nameof(CurrentHoldingButtonOpacity));
            }
        }

        public bool IsHistory
        {
            get => _isHistory;
            set
            {
                this.RaiseAndSetIfChanged(ref _isHistory, value);
                this.RaisePropertyChanged(nameof(HistoryButtonOpacity));
            }
        }

        /// <summary>The tab shown is at full opacity, the other one dimmed.</summary>
        public double CurrentHoldingButtonOpacity => IsCurrent ? 1 : 0.5;

        public double HistoryButtonOpacity => IsHistory ? 1 : 0.5;

        public bool IsNoRecordLibrary
        {
            get => _isNoRecordLibrary;
            set => this.RaiseAndSetIfChanged(ref _isNoRecordLibrary, value);
        }

        public bool IsNoRecordHistory
        {
            get => _isNoRecordHistory;
            set => this.RaiseAndSetIfChanged(ref _isNoRecordHistory, value);
        }

        public string NoDataFound
        {
            get => _noDataFound;
            set => this.RaiseAndSetIfChanged(ref _noDataFound, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public LibraryForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.LibraryHeader;
            // Each tab command sets both flags, so switching tabs leaves one flag on and the other
            // off.
            CurrentCommand = new Command(() => { IsHistory = false; IsCurrent = true; });
            HistoryCommand = new Command(() => { IsCurrent = false; IsHistory = true; });
            // Both lists use the same toggle; the tapped loan arrives as the command parameter.
            CurrentExpandCollapseClickCommand = new Command<BindableLibraryView>(ExpandCollapseClicked);
            HistoryExpandCollapseClickCommand = new Command<BindableLibraryView>(ExpandCollapseClicked);
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the current loans and the history of AppSettings.Current.SelectedStudent.</summary>
        public override async void GetStudentData()
        {
            try
            {
                // With no child selected the id is null, and string.Format puts an empty string in
                // its place.
                var studentId = AppSettings.Current.SelectedStudent?.ItemId;
                // A null reply becomes an empty list. The two requests run one after the other; if
                // the history request throws, the current list already loaded stays and so does
                // the previous history list.
                LibraryList = await ApiHelper.GetObject<List<BindableLibraryView>>(string.Format(TextResource.LibraryCurrentApiUrl, studentId),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<BindableLibraryView>();
                LibraryHistoryList = await ApiHelper.GetObject<List<BindableLibraryView>>(string.Format(TextResource.LibraryHistoryApiUrl, studentId),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<BindableLibraryView>();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
            // These lines run after the catch, so a failed load still sets the empty-state
            // messages from whatever lists are held, e.g. the empty starting lists on a first
            // failure.
            IsNoRecordLibrary = LibraryList.Count == 0;
            IsNoRecordHistory = LibraryHistoryList.Count == 0;
        }

        #endregion Public Methods

        #region Private Methods

        void ExpandCollapseClicked(BindableLibraryView loan)
        {
            // Each tap flips the row: a hidden row is shown with an up arrow, and a shown row is
            // hidden with a down arrow.
            loan.DetailsVisibility = !loan.DetailsVisibility;
            loan.ArrowImageSource = loan.DetailsVisibility ? "up_arrow.png" : "down_arrow.png";
        }

        #endregion Private Methods
    }
}
