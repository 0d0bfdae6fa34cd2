/*
 * Loads the selected child's pending, bounced and replaced cheques into three lists and turns the
 * ticked pending and bounced ones into one online payment. GetChequeData fills the lists, and
 * GetCheques hooks every cheque's PropertyChanged so the totals recompute whenever a row changes.
 * The computed visibility and total properties do not notify on their own, so RaiseShownChanged
 * and RaiseTotalsChanged announce them after each load or tab switch. OnCheckboxClicked flips a
 * row's tick, and OnPayNowClicked sends the receipt numbers and grand total of the ticked rows to
 * the payment pages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.ChequeReplacement
{
    /// <summary>
    /// The selected child's pending and dishonoured post-dated cheques, of which the parent picks
    /// those to replace by an online payment, and the history of replaced cheques.
    /// </summary>
    public class ChequeReplacementForm : ViewModelBase
    {
        #region Variable(s)

        private ObservableCollection<BindablePdcView> _bindablePendingPdcList = new ObservableCollection<BindablePdcView>();
        private ObservableCollection<BindablePdcView> _bindableBouncePdcList = new ObservableCollection<BindablePdcView>();
        private ObservableCollection<BindablePdcView> _pdcHistoryList = new ObservableCollection<BindablePdcView>();
        private BindablePdcView _selectedPendingPdcList;
        private BindablePdcView _selectedBouncedPdcList;
        private BindablePdcView _selectedPdcHistoryList;
        /// <summary>
        /// The payments tab is shown first; false means the history tab.
        /// </summary>
        private bool _isPayment = true;

        #endregion Variable(s)

        #region Public Properties

        public ICommand PaymentsCommand { get; set; }
        public ICommand HistoryCommand { get; set; }
        public ICommand CheckboxClickCommand { get; set; }
        public ICommand PendingExpandCollapseClickCommand { get; set; }
        public ICommand BounceExpandCollapseClickCommand { get; set; }
        public ICommand HistoryExpandCollapseClickCommand { get; set; }
        public ICommand PayNowCommand { get; set; }

        public ObservableCollection<BindablePdcView> BindablePendingPdcList
        {
            get { return _bindablePendingPdcList; }
            set { this.RaiseAndSetIfChanged(ref _bindablePendingPdcList, value); }
        }

        public ObservableCollection<BindablePdcView> BindableBouncePdcList
        {
            get { return _bindableBouncePdcList; }
            set { this.RaiseAndSetIfChanged(ref _bindableBouncePdcList, value); }
        }

        public ObservableCollection<BindablePdcView> PdcHistoryList
        {
            get { return _pdcHistoryList; }
            set { this.RaiseAndSetIfChanged(ref _pdcHistoryList, value); }
        }

        public BindablePdcView SelectedPendingPdcList
        {
            get { return _selectedPendingPdcList; }
            set { this.RaiseAndSetIfChanged(ref _selectedPendingPdcList, value); }
        }

        public BindablePdcView SelectedBouncedPdcList
        {
            get { return _selectedBouncedPdcList; }
            set { this.RaiseAndSetIfChanged(ref _selectedBouncedPdcList, value); }
        }

        public BindablePdcView SelectedPdcHistoryList
        {
            get { return _selectedPdcHistoryList; }
            set { this.RaiseAndSetIfChanged(ref _selectedPdcHistoryList, value); }
        }

        public bool IsPayment
        {
            get { return _isPayment; }
            // Raising the shown properties here keeps the tab buttons, the empty messages and the
            // Pay Now button in step with the tab, since they are all computed from IsPayment.
            set { this.RaiseAndSetIfChanged(ref _isPayment, value); RaiseShownChanged(); }
        }

        public bool IsHistory => !IsPayment;
        public double PaymentButtonOpacity => IsPayment ? 1 : 0.5;
        public double HistoryButtonOpacity => IsPayment ? 0.5 : 1;
        /// <summary>
        /// These computed values are only read again when notified. After a list is replaced they
        /// change in the view only once RaiseShownChanged runs.
        /// </summary>
        public bool PendingPdcLabel => BindablePendingPdcList.Any();
        public bool BouncedPdcVisible => BindableBouncePdcList.Any();
        /// <summary>
        /// With both lists empty on the payments tab, the no-cheque message shows and Pay Now
        /// hides. A single bounced cheque is enough to hide the message.
        /// </summary>
        public bool NoInvoiceFoundVisibility => IsPayment && !PendingPdcLabel && !BouncedPdcVisible;
        public bool NoHistoryFoundVisibility => IsHistory && !PdcHistoryList.Any();
        public bool IsPayNowVisible => IsPayment && (PendingPdcLabel || BouncedPdcVisible);
        public string NoDataFound => TextResource.NoChequeFoundMessage;
        /// <summary>
        /// These turn on when any row in either list carries an extra charge or VAT, whether it is
        /// ticked or not.
        /// </summary>
        public bool IsExtraAmountEnabled => BindablePendingPdcList.Concat(BindableBouncePdcList).Any(pdc => pdc.ExtraCharge > 0);
        public bool IsExtraAmountVatEnabled => BindablePendingPdcList.Concat(BindableBouncePdcList).Any(pdc => pdc.VAT > 0);

        /// <summary>The cheques picked in either list.</summary>
        public IEnumerable<BindablePdcView> SelectedCheques =>
            BindablePendingPdcList.Where(pdc => pdc.IsPendingCheckBoxEnabled).Concat(BindableBouncePdcList.Where(pdc => pdc.IsBounceCheckBoxChecked));
        /// <summary>
        /// Totals cover only ticked rows. Ticking a pending cheque of 500 with 10 extra and 0.5 VAT
        /// and a bounced one of 250 gives PayAmount 750, PayExtraCharge 10, PayVAT 0.5 and
        /// GrandTotal 760.5.
        /// </summary>
        public decimal PayAmount => SelectedCheques.Sum(pdc => pdc.Amount);
        public decimal PayExtraCharge => SelectedCheques.Sum(pdc => pdc.ExtraCharge);
        public decimal PayVAT => SelectedCheques.Sum(pdc => pdc.VAT);
        public decimal GrandTotal => PayAmount + PayExtraCharge + PayVAT;

        #endregion Public Properties

        #region Constructor(s)

        public ChequeReplacementForm() : base()
        {
            PageTitle = TextResource.ChequeReplacementPageTitle;
            MenuVisible = true;
            PaymentsCommand = new Command(() => IsPayment = true);
            HistoryCommand = new Command(() => IsPayment = false);
            CheckboxClickCommand = new Command<BindablePdcView>(OnCheckboxClicked);
            PendingExpandCollapseClickCommand = new Command<BindablePdcView>(pdc => pdc.DetailsVisibility = !pdc.DetailsVisibility);
            // The three expand commands share one instance, since each only toggles the row's
            // DetailsVisibility.
            BounceExpandCollapseClickCommand = PendingExpandCollapseClickCommand;
            HistoryExpandCollapseClickCommand = PendingExpandCollapseClickCommand;
            PayNowCommand = new Command(OnPayNowClicked);
            // The load is started but not awaited, so the lists arrive after construction.
            // Failures are shown by GetChequeData itself.
            GetChequeData();
        }

        #endregion Constructor(s)

        #region Override Methods

        public override async void GetStudentData()
        {
            // Reloads only while this form is the router's current view model; otherwise the call
            // does nothing.
            if (HostScreen.Router.GetCurrentViewModel() == this)
                await GetChequeData();
        }

        #endregion Override Methods

        #region Private Methods

        private async Task GetChequeData()
        {
            try
            {
                // With no selected student the id is null, which string.Format writes into the
                // URLs as an empty string.
                var studentId = AppSettings.Current.SelectedStudent?.ItemId;
                // The three requests run one after another. Only the first asks to show the
                // processing indicator and only the last asks to hide it.
                BindablePendingPdcList = await GetCheques(string.Format(TextResource.PendingPdcApiUrl, studentId), true, false);
                BindableBouncePdcList = await GetCheques(string.Format(TextResource.BouncedPdcApiUrl, studentId), false, false);
                PdcHistoryList = await GetCheques(string.Format(TextResource.PdcHistoryApiUrl, studentId), false, true);
                // Both raises are needed because the replaced lists change every computed
                // property, while RaiseAndSetIfChanged only announces the list properties
                // themselves.
                RaiseShownChanged();
                RaiseTotalsChanged();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>A list of cheques; the totals follow each pick, whether by the command or the box itself.</summary>
        private async Task<ObservableCollection<BindablePdcView>> GetCheques(string url, bool showProcessingIndicator, bool hideProcessingIndicator)
        {
            var cheques = await ApiHelper.GetObject<List<BindablePdcView>>(url, false, showProcessingIndicator, hideProcessingIndicator, ApiHelper.CacheTypeParam.CachingDisabled);
            var list = new ObservableCollection<BindablePdcView>(cheques ?? new List<BindablePdcView>());
            // Each row's PropertyChanged recomputes the totals, so a tick set by the box's own
            // binding updates them just as the command does.
            foreach (var pdc in list)
                pdc.PropertyChanged += (sender, e) => RaiseTotalsChanged();
            return list;
        }

        private void RaiseShownChanged()
        {
            // Lists every computed property that depends on the tab or on the lists' contents. A
            // new property of that kind must be added here, or the view keeps its old value.
            foreach (var name in new[] { nameof(IsHistory), nameof(PaymentButtonOpacity), nameof(HistoryButtonOpacity), nameof(PendingPdcLabel), nameof(BouncedPdcVisible),
                nameof(NoInvoiceFoundVisibility), nameof(NoHistoryFoundVisibility), nameof(IsPayNowVisible), nameof(IsExtraAmountEnabled), nameof(IsExtraAmountVatEnabled) })
                this.RaisePropertyChanged(name);
        }

        private void RaiseTotalsChanged()
        {
            foreach (var name in new[] { nameof(PayAmount), nameof(PayExtraCharge), nameof(PayVAT), nameof(GrandTotal) })
                this.RaisePropertyChanged(name);
        }

        #endregion Private Methods

        #region Command/Button Clicked(s)

        /// <summary>Ticks a cheque or takes its tick off; a row whose box is hidden or off stays as it is.</summary>
        private void OnCheckboxClicked(BindablePdcView pdc)
        {
            // Pending rows are found by membership in the pending list, and any other row is
            // treated as bounced. For pending rows IsPendingCheckBoxEnabled is the tick itself.
            // Bounced rows keep their tick in IsBounceCheckBoxChecked, and the box must be both
            // visible and enabled to change.
            if (BindablePendingPdcList.Contains(pdc))
            {
                if (pdc.IsPendingCheckBoxVisible)
                    pdc.IsPendingCheckBoxEnabled = !pdc.IsPendingCheckBoxEnabled;
            }
            else if (pdc.IsBouncedCheckBoxVisible && pdc.IsBounceCheckBoxEnabled)
                pdc.IsBounceCheckBoxChecked = !pdc.IsBounceCheckBoxChecked;
        }

        /// <summary>Pays the picked cheques; with none picked there is nothing to pay.</summary>
        private async void OnPayNowClicked()
        {
            // A total of zero or less means nothing is ticked, or the ticked rows add up to
            // nothing, so the user is asked to pick cheques instead.
            if (GrandTotal <= 0)
            {
                await HelperMethods.ShowAlert(PageTitle, TextResource.SelectItemToPayMessage);
                return;
            }
            // Receipt numbers are joined with commas and escaped as one value, so R1 and R2 become
            // R1%2CR2. The total uses the invariant culture, so 760.5 is sent with a dot whatever
            // the device's language.
            await PaymentPages.Pay(string.Format(TextResource.ChequeReplacementPayApiUrl, AppSettings.Current.SelectedStudent?.ItemId,
                Uri.EscapeDataString(string.Join(",", SelectedCheques.Select(pdc => pdc.ReceiptNo))), GrandTotal.ToString(CultureInfo.InvariantCulture)), HostScreen, PageTitle);
        }

        #endregion Command/Button Clicked(s)
    }
}
