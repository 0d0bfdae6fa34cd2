/*
 * Loads the selected child's financial statement and receipt history from the portal into bindable
 * copies and sets two flags for the empty states. Loading happens once when the router first shows
 * this form, and again whenever GetStudentData is called while this form is current. Tapping a
 * receipt opens a StatementHistoryDetailsForm for it. The two expand handlers flip a line's
 * details and its arrow image.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// View model for the financial status: the selected child's statement (its lines, balance and
    /// currency) and the receipts of its payments; a receipt's details open on their own page.
    /// </summary>
    public class FinancialStatusForm : ViewModelBase
    {
        #region Variable(s)

        private BindableFinancialStatementView _financialStatementData;
        private ObservableCollection<BindableFinancialStatementHistoryView> _statementHistoryList;
        private BindableFinancialStatementHistoryView _selectedHistoryStmt;
        private bool _isNoFinancialStmt;
        private bool _isNoStmtHistory;

        #endregion Variable(s)

        #region Public Properties

        public INavigation Navigation { get; set; }

        public App App { get; set; }

        public ICommand HistoryStmtListTappedCommand { get; set; }

        /// <summary>
        /// Fixed text from the resources, so it raises no change notification.
        /// </summary>
        public string NoDataFound => TextResource.NoDataFoundMessage;

        public BindableFinancialStatementView FinancialStatementData
        {
            get { return _financialStatementData; }
            set { this.RaiseAndSetIfChanged(ref _financialStatementData, value); }
        }

        public ObservableCollection<BindableFinancialStatementHistoryView> StatementHistoryList
        {
            get { return _statementHistoryList; }
            set { this.RaiseAndSetIfChanged(ref _statementHistoryList, value); }
        }

        public BindableFinancialStatementHistoryView SelectedHistoryStmt
        {
            get { return _selectedHistoryStmt; }
            set { this.RaiseAndSetIfChanged(ref _selectedHistoryStmt, value); }
        }

        public bool IsNoFinancialStmt
        {
            get { return _isNoFinancialStmt; }
            set { this.RaiseAndSetIfChanged(ref _isNoFinancialStmt, value); }
        }

        public bool IsNoStmtHistory
        {
            get { return _isNoStmtHistory; }
            set { this.RaiseAndSetIfChanged(ref _isNoStmtHistory, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public FinancialStatusForm() : base()
        {
            HistoryStmtListTappedCommand = new Command<BindableFinancialStatementHistoryView>(OnHistoryStmtTapped);
            // Loads once the router shows this form: the page makes a form of its own too, which
            // the router's replaces and which needs no data.
            HostScreen.Router.CurrentViewModel.Where(form => form == this).Take(1).Subscribe(form => GetFinancialStatus());
        }

        #endregion Constructor(s)

        #region Override Methods

        public override async void GetStudentData()
        {
            // Reloads only when the router's current form is a FinancialStatusForm; otherwise both
            // the base call and the reload are skipped.
            if (HostScreen.Router.GetCurrentViewModel().GetType() == typeof(FinancialStatusForm))
            {
                // The base version runs first, then this form's own load is awaited.
                base.GetStudentData();
                await GetFinancialStatus();
            }
        }

        #endregion Override Methods

        #region Command/Button Clicked(s)

        /// <summary>Opens or closes the details of a statement line.</summary>
        public void ExpandCollapseClicked(BindableFinancialStatementView statement)
        {
            // Each call flips the state: hidden details open with up_arrow.png, and shown ones
            // close with down_arrow.png.
            statement.DetailsVisibility = !statement.DetailsVisibility;
            statement.ArrowImageSource = statement.DetailsVisibility ? "up_arrow.png" : "down_arrow.png";
        }

        /// <summary>Opens or closes the details of a receipt.</summary>
        public void HistoryExpandCollapseClicked(BindableFinancialStatementHistoryView receipt)
        {
            // The same flip for a receipt, with the same two arrow images.
            receipt.DetailsVisibility = !receipt.DetailsVisibility;
            receipt.ArrowImageSource = receipt.DetailsVisibility ? "up_arrow.png" : "down_arrow.png";
        }

        private void OnHistoryStmtTapped(BindableFinancialStatementHistoryView receipt)
        {
            // A null tap does nothing.
            if (receipt == null)
                return;
            // The new form gets the tapped receipt, hides the menu and shows Back.
            var screen = new StatementHistoryDetailsForm
            {
                SelectedHistoryStmt = receipt,
                PageTitle = TextResource.ReceiptDetailsPageTitle,
                MenuVisible = false,
                BackVisible = true
            };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
        }

        #endregion Command/Button Clicked(s)

        #region Private Methods

        /// <summary>Loads the selected child's statement and statement history.</summary>
        private async Task GetFinancialStatus()
        {
            try
            {
                // A missing SelectedStudent gives a null id, which string.Format writes as an
                // empty string.
                var studentId = AppSettings.Current.SelectedStudent?.ItemId;
                var statement = await ApiHelper.GetObject<FinancialStatementView>(string.Format(TextResource.FinancialStatementApiUrl, studentId), false, true, false, ApiHelper.CacheTypeParam.CachingDisabled);
                // The history request starts only after the statement has arrived. The two calls
                // pass different flags to GetObject.
                var history = await ApiHelper.GetObject<List<FinancialStatementHistoryView>>(string.Format(TextResource.StatementHistoryApiUrl, studentId), false, false, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null statement or history is mapped from an empty instance, so the checks
                // below don't get a null statement or list.
                FinancialStatementData = Mapper.Map<BindableFinancialStatementView>(statement ?? new FinancialStatementView());
                StatementHistoryList = Mapper.Map<ObservableCollection<BindableFinancialStatementHistoryView>>(history ?? new List<FinancialStatementHistoryView>());
                // The no-statement flag is raised when there are no statement lines, whether the
                // list is null or empty.
                IsNoFinancialStmt = FinancialStatementData.StatementList == null || !FinancialStatementData.StatementList.Any();
                IsNoStmtHistory = !StatementHistoryList.Any();
            }
            catch (Exception ex)
            {
                // On failure the previous data and flags stay as they were.
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods
    }
}
