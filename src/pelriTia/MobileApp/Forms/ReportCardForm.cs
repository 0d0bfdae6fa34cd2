/*
 * Shows the selected child's report cards for one term, of either the marks or the skills type.
 * GetActiveTerms loads the academic years and the terms that have report cards, at construction
 * and when the child changes. The filter popup is given this form. Its Search builds the request
 * from the chosen type, term and year, fills ReportCardList, and closes the popup. Switching the
 * type or the child clears the shown cards. Tapping a card opens its URL inside the app.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// View model for the report cards: the selected child's marks or skills report cards of the
    /// year and term chosen in the filter; a report card opens as a link does.
    /// </summary>
    public class ReportCardForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Terms that have report cards, kept per type. SearchClicked reads the selection that
        /// matches IsMarksTermVisible.
        /// </summary>
        private List<ReportCardTermView> _marksReportCardActiveTermsList;
        private List<ReportCardTermView> _skillsReportCardActiveTermsList;
        private ReportCardTermView _selectedTermMarksReport;
        private ReportCardTermView _selectedTermSkillReport;
        private bool _isMarksTermVisible = true;
        /// <summary>
        /// True when at least one skills term exists.
        /// </summary>
        private bool _isTermEnabled;
        private bool _termSelectionErrorMessageVisibility;
        private ObservableCollection<ReportCardView> _reportCardList;
        /// <summary>
        /// Starts true, so the empty message shows before any search.
        /// </summary>
        private bool _isNoReportCard = true;
        private List<PickListItem> _academicYearList;
        private PickListItem _selectedAcademicYear;

        #endregion Variable(s)

        #region Public Properties

        public ICommand SearchClickCommand { get; set; }
        public ICommand FilterClickCommand { get; set; }
        public ICommand ReportTypeCommand { get; set; }
        public ICommand ReportCardTappedCommand { get; set; }

        public string NoDataFound => TextResource.NoDataFoundMessage;

        /// <summary>The year picker shows when the portal offers years to choose from.</summary>
        public bool IsAcademicYearsVisible => AcademicYearList?.Any() == true;

        public List<PickListItem> AcademicYearList
        {
            get { return _academicYearList; }
            set
            {
                this.RaiseAndSetIfChanged(ref _academicYearList, value);
                // The visibility is derived from the list, so it is raised by hand for each new
                // list.
                this.RaisePropertyChanged(nameof(IsAcademicYearsVisible));
            }
        }

        public PickListItem SelectedAcademicYear
        {
            get { return _selectedAcademicYear; }
            set { this.RaiseAndSetIfChanged(ref _selectedAcademicYear, value); }
        }

        public List<ReportCardTermView> MarksReportCardActiveTermsList
        {
            get { return _marksReportCardActiveTermsList; }
            set { this.RaiseAndSetIfChanged(ref _marksReportCardActiveTermsList, value); }
        }

        public List<ReportCardTermView> SkillsReportCardActiveTermsList
        {
            get { return _skillsReportCardActiveTermsList; }
            set { this.RaiseAndSetIfChanged(ref _skillsReportCardActiveTermsList, value); }
        }

        public ReportCardTermView SelectedTermMarksReport
        {
            get { return _selectedTermMarksReport; }
            set { this.RaiseAndSetIfChanged(ref _selectedTermMarksReport, value); }
        }

        public ReportCardTermView SelectedTermSkillReport
        {
            get { return _selectedTermSkillReport; }
            set { this.RaiseAndSetIfChanged(ref _selectedTermSkillReport, value); }
        }

        /// <summary>True for the marks report cards, false for the skills report cards.</summary>
        public bool IsMarksTermVisible
        {
            get { return _isMarksTermVisible; }
            set { this.RaiseAndSetIfChanged(ref _isMarksTermVisible, value); }
        }

        public bool IsTermEnabled
        {
            get { return _isTermEnabled; }
            set { this.RaiseAndSetIfChanged(ref _isTermEnabled, value); }
        }

        public bool TermSelectionErrorMessageVisibility
        {
            get { return _termSelectionErrorMessageVisibility; }
            set { this.RaiseAndSetIfChanged(ref _termSelectionErrorMessageVisibility, value); }
        }

        public ObservableCollection<ReportCardView> ReportCardList
        {
            get { return _reportCardList; }
            set { this.RaiseAndSetIfChanged(ref _reportCardList, value); }
        }

        public bool IsNoReportCard
        {
            get { return _isNoReportCard; }
            set { this.RaiseAndSetIfChanged(ref _isNoReportCard, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public ReportCardForm() : base()
        {
            SearchClickCommand = new Command(async () => await SearchClicked());
            // The popup receives this form, so its pickers and Search work on these same
            // properties.
            FilterClickCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new ReportCardFilterPage(this), true));
            ReportTypeCommand = new Command<string>(ReportTypeClicked);
            // Opens the card's URL in the app's web page, titled with the card's name.
            ReportCardTappedCommand = new Command<ReportCardView>(card => HelperMethods.OpenWebsiteLinks(card.ReportCardUrl, card.ReportCardName, HostScreen));
            // The filter was left with the back button: no search, so no term is asked for.
            MessagingCenter.Subscribe<ReportCardForm>(this, "ReportFilterBackClicked", sender => TermSelectionErrorMessageVisibility = false, this);
            // Started without await. Errors are shown by GetActiveTerms itself.
            GetActiveTerms();
        }

        #endregion Constructor(s)

        #region Override Methods

        public override async void GetStudentData()
        {
            // Does nothing unless the router's current view model is a ReportCardForm. The cards
            // and terms change only while this page is the one on screen.
            if (HostScreen.Router.GetCurrentViewModel().GetType() == typeof(ReportCardForm))
            {
                base.GetStudentData();
                // The previous child's cards are cleared before the new child's terms load, so
                // they never show under the new child.
                ShowReportCards(null);
                await GetActiveTerms();
            }
        }

        #endregion Override Methods

        #region Command/Button Clicked(s)

        private void ReportTypeClicked(string reportType)
        {
            // Any value other than "Marks" selects skills. The shown cards belong to the old type,
            // so they are cleared.
            IsMarksTermVisible = reportType == "Marks";
            ShowReportCards(null);
        }

        /// <summary>Loads the report cards of the chosen term and closes the filter; without a term it asks for one.</summary>
        private async Task SearchClicked()
        {
            // The term comes from the picker of the current type. With none picked, the error
            // shows and nothing is requested.
            var term = IsMarksTermVisible ? SelectedTermMarksReport : SelectedTermSkillReport;
            TermSelectionErrorMessageVisibility = term == null;
            if (term == null)
                return;
            try
            {
                // The type is sent as the word Marks or Skills. With no year chosen, or no
                // selected child, that place in the URL is empty.
                var url = string.Format(TextResource.ReportCardListApiUrl, AppSettings.Current.SelectedStudent?.ItemId, term.TermId, IsMarksTermVisible ? "Marks" : "Skills", SelectedAcademicYear?.ItemId);
                ShowReportCards(await ApiHelper.GetObject<List<ReportCardView>>(url, false, true, true, ApiHelper.CacheTypeParam.CachingDisabled));
                // The popup closes only after the cards load. On an error it stays open behind the
                // message.
                await PopupNavigation.Instance.PopAllAsync(true);
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Command/Button Clicked(s)

        #region Private Methods

        private void ShowReportCards(List<ReportCardView> reportCards)
        {
            // A null response becomes an empty list, which turns IsNoReportCard on.
            ReportCardList = new ObservableCollection<ReportCardView>(reportCards ?? new List<ReportCardView>());
            IsNoReportCard = !ReportCardList.Any();
        }

        /// <summary>Loads the years and terms for which the selected child has report cards.</summary>
        private async Task GetActiveTerms()
        {
            try
            {
                var terms = await ApiHelper.GetObject<ReportCardActiveTermsView>(string.Format(TextResource.ReportCardActiveTermsApiUrl, AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null response leaves all three lists empty rather than null, so the pickers
                // and the Any() calls have a list to read.
                MarksReportCardActiveTermsList = terms?.MarksReportCardActiveTermsList ?? new List<ReportCardTermView>();
                SkillsReportCardActiveTermsList = terms?.SkillsReportCardActiveTermsList ?? new List<ReportCardTermView>();
                // Only the skills terms decide this flag; the marks terms are not consulted.
                IsTermEnabled = SkillsReportCardActiveTermsList.Any();
                AcademicYearList = terms?.AcademicYearList ?? new List<PickListItem>();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods
    }
}
