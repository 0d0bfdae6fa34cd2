/*
 * Lets the parent pay a chosen amount with a reason for the selected child, and lists that child's
 * past quick payments. The history loads in the constructor, and again on student change while
 * this form is current. History rows expand in place, and their receipts download through
 * PaymentPages. Pay Now validates the reason and the amount text, then builds the payment address
 * from the child id, escaped reason and invariant amount. It hands that address to
 * PaymentPages.Pay together with the host screen and page title.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.QuickPayment
{
    /// <summary>
    /// A payment of an amount the parent enters, with its reason, for the selected child; the
    /// payment history shows under it.
    /// </summary>
    public class QuickPaymentForm : ViewModelBase
    {
        #region Variable(s)

        private string _reasonForPayment;
        /// <summary>
        /// Kept as the raw entry text; it is parsed only when Pay Now is pressed.
        /// </summary>
        private string _amount;
        /// <summary>
        /// Starts false, so the history is hidden until ShowHistoryCommand toggles it.
        /// </summary>
        private bool _isHistoryShow;
        private ObservableCollection<BindablePaymentHistoryView> _paymentHistoryList;
        private BindablePaymentHistoryView _selectedPaymentHistory;

        #endregion Variable(s)

        #region Public Properties

        public ICommand ShowHistoryCommand { get; set; }
        public ICommand ExpandCollapseClickCommand { get; set; }
        public ICommand DownloadCommand { get; set; }
        public ICommand PayNowCommand { get; set; }

        public string ReasonForPayment
        {
            get { return _reasonForPayment; }
            set { this.RaiseAndSetIfChanged(ref _reasonForPayment, value); }
        }

        public string Amount
        {
            get { return _amount; }
            set { this.RaiseAndSetIfChanged(ref _amount, value); }
        }

        public bool IsHistoryShow
        {
            get { return _isHistoryShow; }
            set { this.RaiseAndSetIfChanged(ref _isHistoryShow, value); }
        }

        public ObservableCollection<BindablePaymentHistoryView> PaymentHistoryList
        {
            get { return _paymentHistoryList; }
            set { this.RaiseAndSetIfChanged(ref _paymentHistoryList, value); }
        }

        public BindablePaymentHistoryView SelectedPaymentHistory
        {
            get { return _selectedPaymentHistory; }
            set { this.RaiseAndSetIfChanged(ref _selectedPaymentHistory, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public QuickPaymentForm() : base()
        {
            PageTitle = TextResource.QuickPaymentPageTitle;
            MenuVisible = true;
            ShowHistoryCommand = new Command(() => IsHistoryShow = !IsHistoryShow);
            ExpandCollapseClickCommand = new Command<BindablePaymentHistoryView>(payment => payment.DetailsVisibility = !payment.DetailsVisibility);
            // Downloads the row's receipt by its ReceiptPath, passing the page title for any
            // message.
            DownloadCommand = new Command<BindablePaymentHistoryView>(async payment => await PaymentPages.Download(payment.ReceiptPath, PageTitle));
            PayNowCommand = new Command(OnPayNowClicked);
            // Not awaited, so the constructor returns before the history arrives. Errors are
            // handled inside GetPaymentHistory.
            GetPaymentHistory();
        }

        #endregion Constructor(s)

        #region Override Methods

        public override async void GetStudentData()
        {
            // Only the form on top of the router reloads; one lower in the stack ignores student
            // changes.
            if (HostScreen.Router.GetCurrentViewModel() == this)
                await GetPaymentHistory();
        }

        #endregion Override Methods

        #region Private Methods

        private async Task GetPaymentHistory()
        {
            try
            {
                // Deserialized straight into the bindable type with no mapping step. With no
                // selected student, the id formats as an empty string.
                var history = await ApiHelper.GetObject<List<BindablePaymentHistoryView>>(string.Format(TextResource.QuickPaymentHistoryApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null answer becomes an empty collection, so the list binds to no rows rather
                // than to null.
                PaymentHistoryList = new ObservableCollection<BindablePaymentHistoryView>(history ?? new List<BindablePaymentHistoryView>());
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods

        #region Command/Button Clicked(s)

        /// <summary>The reason must be given and the amount be above zero and fit the six-digit field.</summary>
        private async void OnPayNowClicked()
        {
            // A reason of only spaces is refused just like an empty one.
            if (string.IsNullOrWhiteSpace(ReasonForPayment))
            {
                await HelperMethods.ShowAlert(PageTitle, TextResource.QuickPaymentReasonErrorMessage);
                return;
            }
            // Parsed with invariant culture and NumberStyles.Number, so "1,250.50" gives 1250.50
            // and "1.250,50" fails. Zero, negatives and 1000000 are refused; 999999 is accepted.
            if (!decimal.TryParse(Amount, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) || amount <= 0 || amount > 999999)
            {
                await HelperMethods.ShowAlert(PageTitle, TextResource.QuickPaymentAmountErrorMessage);
                return;
            }
            // The reason is trimmed and percent-escaped, so & or # cannot break the query. The
            // amount is written back in invariant form, so "1,250.50" goes out as 1250.50.
            await PaymentPages.Pay(string.Format(TextResource.QuickPaymentApiUrl, AppSettings.Current.SelectedStudent?.ItemId,
                Uri.EscapeDataString(ReasonForPayment.Trim()), amount.ToString(CultureInfo.InvariantCulture)), HostScreen, PageTitle);
        }

        #endregion Command/Button Clicked(s)
    }
}
