/*
 * Loads the selected child's proforma invoices when the form is built and lists each one with a
 * tick box. Property changes on each loaded invoice re-announce PayAmount, so the total shown
 * follows every tick. Pay Now refuses a zero total with a message; otherwise it sends the ticked
 * invoice ids and the total to the payment flow in PaymentPages. The list setter announces the
 * computed flags that read the list, so the empty message, the Pay Now button and the VAT flag
 * follow each reload.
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

namespace pelriTia.MobileApp.Forms.UserModules.MiscellaneousPayment
{
    /// <summary>
    /// The miscellaneous fees (proforma invoices) of the selected child; the parent picks those to
    /// pay and pays their total online.
    /// </summary>
    public class MiscellaneousPaymentForm : ViewModelBase
    {
        #region Variable(s)

        private ObservableCollection<BindableProformaView> _proformaList = new ObservableCollection<BindableProformaView>();
        private BindableProformaView _selectedFeeDescriptions;
        private string _descriptionMessage;

        #endregion Variable(s)

        #region Public Properties

        public ICommand CheckboxClickCommand { get; set; }
        public ICommand DetailsExpandCollapseClickCommand { get; set; }
        public ICommand DownloadCommand { get; set; }
        public ICommand PayNowCommand { get; set; }

        public ObservableCollection<BindableProformaView> ProformaList
        {
            get { return _proformaList; }
            set
            {
                // These computed values all read ProformaList; replacing the list is where they
                // are re-announced, apart from the per-invoice handlers added at load.
                this.RaiseAndSetIfChanged(ref _proformaList, value);
                this.RaisePropertyChanged(nameof(IsPayNowVisible));
                this.RaisePropertyChanged(nameof(NoInvoiceFoundVisibility));
                this.RaisePropertyChanged(nameof(IsExtraAmountVatEnabled));
                this.RaisePropertyChanged(nameof(PayAmount));
            }
        }

        public BindableProformaView SelectedFeeDescriptions
        {
            get { return _selectedFeeDescriptions; }
            set { this.RaiseAndSetIfChanged(ref _selectedFeeDescriptions, value); }
        }

        /// <summary>Why the last Pay Now was refused; shown while it is set.</summary>
        public string DescriptionMessage
        {
            get { return _descriptionMessage; }
            set
            {
                this.RaiseAndSetIfChanged(ref _descriptionMessage, value);
                this.RaisePropertyChanged(nameof(ErrorMessageVisibility));
            }
        }

        public bool ErrorMessageVisibility => !string.IsNullOrEmpty(DescriptionMessage);
        public bool IsPayNowVisible => ProformaList.Any();
        public bool NoInvoiceFoundVisibility => !ProformaList.Any();
        public string NoDataFound => TextResource.NoProformaFoundMessage;
        /// <summary>
        /// True when any invoice carries VAT above zero, e.g. one invoice with 5 of VAT among
        /// others with 0.
        /// </summary>
        public bool IsExtraAmountVatEnabled => ProformaList.Any(proforma => proforma.VatAmount > 0);
        /// <summary>
        /// Sums only the ticked invoices, e.g. ticked totals of 100 and 50.5 beside an unticked 20
        /// give 150.5; with none ticked it gives 0.
        /// </summary>
        public decimal PayAmount => ProformaList.Where(proforma => proforma.IsCheckBoxChecked).Sum(proforma => proforma.TotalAmount);

        #endregion Public Properties

        #region Constructor(s)

        public MiscellaneousPaymentForm() : base()
        {
            PageTitle = TextResource.MiscellaneousPaymentPageTitle;
            MenuVisible = true;
            CheckboxClickCommand = new Command<BindableProformaView>(proforma =>
            {
                // A fee whose box is hidden or off can't be ticked.
                if (proforma.IsCheckBoxVisible && proforma.IsCheckBoxEnabled)
                    proforma.IsCheckBoxChecked = !proforma.IsCheckBoxChecked;
            });
            DetailsExpandCollapseClickCommand = new Command<BindableProformaView>(proforma => proforma.DetailsVisibility = !proforma.DetailsVisibility);
            // Downloads the file at the invoice's FilePath; PaymentPages does the work and reports
            // errors under this page's title.
            DownloadCommand = new Command<BindableProformaView>(async proforma => await PaymentPages.Download(proforma.FilePath, PageTitle));
            PayNowCommand = new Command(OnPayNowClicked);
            // Not awaited; the list and its flags update when the request completes.
            GetProformaList();
        }

        #endregion Constructor(s)

        #region Override Methods

        public override async void GetStudentData()
        {
            // Reloads only while this form is the one on top of the router; a call made while
            // another page is on top fetches nothing.
            if (HostScreen.Router.GetCurrentViewModel() == this)
                await GetProformaList();
        }

        #endregion Override Methods

        #region Private Methods

        private async Task GetProformaList()
        {
            try
            {
                var proformas = await ApiHelper.GetObject<List<BindableProformaView>>(string.Format(TextResource.ProformaListApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null reply becomes an empty list, which shows the no-invoice message and hides
                // Pay Now.
                var list = new ObservableCollection<BindableProformaView>(proformas ?? new List<BindableProformaView>());
                // The total follows each pick, whether by the command or the box itself.
                foreach (var proforma in list)
                    proforma.PropertyChanged += (sender, e) => this.RaisePropertyChanged(nameof(PayAmount));
                // A reload clears the last refusal message, since the ticks it referred to went
                // with the old list.
                DescriptionMessage = null;
                ProformaList = list;
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods

        #region Command/Button Clicked(s)

        /// <summary>Pays the picked fees; with none picked the page says so and nothing is sent.</summary>
        private async void OnPayNowClicked()
        {
            // Ticked invoices whose totals add up to zero are refused as well, because the check
            // is on the sum and not on the number ticked.
            if (PayAmount <= 0)
            {
                DescriptionMessage = TextResource.SelectItemToPayMessage;
                return;
            }
            DescriptionMessage = null;
            // The ids of the ticked invoices are joined by commas, e.g. 7 and 9 give "7,9", and
            // the string is escaped as one value for the request.
            var proformaIds = string.Join(",", ProformaList.Where(proforma => proforma.IsCheckBoxChecked).Select(proforma => proforma.ProformaId));
            // The amount uses the invariant culture so it is written with a dot, e.g. 150.5, even
            // on a device whose culture writes a comma.
            await PaymentPages.Pay(string.Format(TextResource.MiscellaneousPaymentPayApiUrl, AppSettings.Current.SelectedStudent?.ItemId,
                Uri.EscapeDataString(proformaIds), PayAmount.ToString(CultureInfo.InvariantCulture)), HostScreen, PageTitle);
        }

        #endregion Command/Button Clicked(s)
    }
}
