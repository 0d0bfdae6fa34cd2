/*
 * Loads the selected child's pending invoices and payment history, and lets the parent pay an
 * invoice. The data loads in the constructor, and again when student data changes while this form
 * is the current page. One flag, IsPendingInvoiceVisible, switches between the two tabs, and the
 * button opacities and both empty-list messages derive from it. Paying runs in steps: the amount
 * is checked, the terms are fetched and shown in a popup bound to this form, and the invoice is
 * kept in _invoiceToPay. Accept then closes the popup and opens billing with that invoice's
 * details.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.PopUpViews;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.OnlinePayment
{
    /// <summary>
    /// Online payment of the selected child: the pending invoices, each paid in full, at its
    /// minimum or with another amount, and the payment history with its tax receipts.
    /// </summary>
    public class OnlinePaymentForm : ViewModelBase
    {
        #region Variable(s)

        private ObservableCollection<BindableInvoiceDetails> _invoiceDetailsList;
        private ObservableCollection<BindableReceiptDetailView> _paymentHistoryList;
        private BindableReceiptDetailView _selectedPaymentHistory;
        private bool _isPendingInvoiceVisible = true;
        private string _termsAndConditions;
        /// <summary>
        /// Set by OnPayNowClicked just before the terms popup opens and read by OnAcceptClicked. It
        /// holds the last invoice whose Pay Now passed validation and whose terms loaded.
        /// </summary>
        private BindableInvoiceDetails _invoiceToPay;

        #endregion Variable(s)

        #region Public Properties

        public ICommand PendingInvoiceCommand { get; set; }
        public ICommand PaymentHistoryCommand { get; set; }
        public ICommand ExpandCollapseClickCommand { get; set; }
        public ICommand DownloadCommand { get; set; }
        public ICommand TotalAmountRadioButtonCommand { get; set; }
        public ICommand MinimumAmountRadioButtonCommand { get; set; }
        public ICommand OtherAmountRadioButtonCommand { get; set; }
        public ICommand OtherAmountEntryTextChangedCommand { get; set; }
        public ICommand PayNowCommand { get; set; }
        public ICommand AcceptCommand { get; set; }

        public ObservableCollection<BindableInvoiceDetails> InvoiceDetailsList
        {
            get { return _invoiceDetailsList; }
            set
            {
                this.RaiseAndSetIfChanged(ref _invoiceDetailsList, value);
                // Raised by hand because NoInvoiceFoundVisibility is computed from this list and
                // would not refresh on its own.
                this.RaisePropertyChanged(nameof(NoInvoiceFoundVisibility));
            }
        }

        public ObservableCollection<BindableReceiptDetailView> PaymentHistoryList
        {
            get { return _paymentHistoryList; }
            set
            {
                this.RaiseAndSetIfChanged(ref _paymentHistoryList, value);
                // Same reason as above: the history empty message depends on this list.
                this.RaisePropertyChanged(nameof(IsPaymentHistoryNoDataVisible));
            }
        }

        public BindableReceiptDetailView SelectedPaymentHistory
        {
            get { return _selectedPaymentHistory; }
            set { this.RaiseAndSetIfChanged(ref _selectedPaymentHistory, value); }
        }

        public bool IsPendingInvoiceVisible
        {
            get { return _isPendingInvoiceVisible; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isPendingInvoiceVisible, value);
                // Every computed tab property reads this flag, so each gets its own change notice
                // here.
                this.RaisePropertyChanged(nameof(IsPaymentHistoryVisible));
                this.RaisePropertyChanged(nameof(InvoiceButtonOpacity));
                this.RaisePropertyChanged(nameof(HistoryButtonOpacity));
                this.RaisePropertyChanged(nameof(NoInvoiceFoundVisibility));
                this.RaisePropertyChanged(nameof(IsPaymentHistoryNoDataVisible));
            }
        }

        public bool IsPaymentHistoryVisible => !IsPendingInvoiceVisible;
        public double InvoiceButtonOpacity => IsPendingInvoiceVisible ? 1 : 0.5;
        public double HistoryButtonOpacity => IsPendingInvoiceVisible ? 0.5 : 1;
        /// <summary>
        /// While the list is still null the comparison is null == false, which is false. So the
        /// message stays hidden until a load returns an empty list.
        /// </summary>
        public bool NoInvoiceFoundVisibility => IsPendingInvoiceVisible && InvoiceDetailsList?.Any() == false;
        /// <summary>
        /// Same null handling as NoInvoiceFoundVisibility, shown only on the history tab.
        /// </summary>
        public bool IsPaymentHistoryNoDataVisible => IsPaymentHistoryVisible && PaymentHistoryList?.Any() == false;
        public string NoInvoiceMessage => TextResource.NoInvoiceMessage;
        public string NoDataFound => TextResource.NoPaymentHistoryMessage;

        public string TermsAndConditions
        {
            get { return _termsAndConditions; }
            set { this.RaiseAndSetIfChanged(ref _termsAndConditions, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public OnlinePaymentForm() : base()
        {
            PageTitle = TextResource.OnlinePaymentPageTitle;
            MenuVisible = true;
            PendingInvoiceCommand = new Command(() => IsPendingInvoiceVisible = true);
            PaymentHistoryCommand = new Command(() => IsPendingInvoiceVisible = false);
            // Flips the tapped history entry's details open or shut in place.
            ExpandCollapseClickCommand = new Command<BindableReceiptDetailView>(payment => payment.DetailsVisibility = !payment.DetailsVisibility);
            DownloadCommand = new Command<BindableReceiptDetailView>(OnDownloadClicked);
            TotalAmountRadioButtonCommand = new Command<BindableInvoiceDetails>(invoice => invoice.SelectedPaymentType = BindableInvoiceDetails.PaymentType.Total);
            MinimumAmountRadioButtonCommand = new Command<BindableInvoiceDetails>(invoice => invoice.SelectedPaymentType = BindableInvoiceDetails.PaymentType.Minimum);
            OtherAmountRadioButtonCommand = new Command<BindableInvoiceDetails>(invoice => invoice.SelectedPaymentType = BindableInvoiceDetails.PaymentType.Other);
            // The result is dropped; the call is made to show or clear the error under the invoice
            // as the user types.
            OtherAmountEntryTextChangedCommand = new Command<BindableInvoiceDetails>(invoice => IsOtherAmountValid(invoice));
            PayNowCommand = new Command<BindableInvoiceDetails>(OnPayNowClicked);
            AcceptCommand = new Command(OnAcceptClicked);
            // Not awaited, so the constructor returns at once and the lists fill in when the
            // requests finish. Errors are caught inside GetPaymentData.
            GetPaymentData();
        }

        #endregion Constructor(s)

        #region Override Methods

        public override async void GetStudentData()
        {
            // Only the form on top of the router reloads; an instance left lower in the stack
            // ignores the call.
            if (HostScreen.Router.GetCurrentViewModel() == this)
                await GetPaymentData();
        }

        #endregion Override Methods

        #region Private Methods

        /// <summary>Loads the selected child's pending invoices and payment history.</summary>
        private async Task GetPaymentData()
        {
            // The two requests run one after the other, and both lists are assigned only after
            // both return. If either request fails, neither list is replaced and the error is
            // shown.
            try
            {
                // With no selected student the id is null, and Format writes an empty string into
                // the address.
                var studentId = AppSettings.Current.SelectedStudent?.ItemId;
                // Caching is disabled for both requests, so each load asks the portal again.
                var invoices = await ApiHelper.GetObject<List<InvoiceDetails>>(string.Format(TextResource.PendingInvoicesApiUrl, studentId), false, true, false, ApiHelper.CacheTypeParam.CachingDisabled);
                var history = await ApiHelper.GetObject<List<ReceiptDetailView>>(string.Format(TextResource.PaymentHistoryApiUrl, studentId), false, false, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null answer becomes an empty list, so the no-invoice message shows instead of
                // staying hidden.
                InvoiceDetailsList = Mapper.Map<ObservableCollection<BindableInvoiceDetails>>(invoices ?? new List<InvoiceDetails>());
                PaymentHistoryList = Mapper.Map<ObservableCollection<BindableReceiptDetailView>>(history ?? new List<ReceiptDetailView>());
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>Another amount must be a number above zero and not above the invoice's total.</summary>
        private bool IsOtherAmountValid(BindableInvoiceDetails invoice)
        {
            var amount = invoice.SelectedAmount;
            // The error applies only to the Other choice; Total and Minimum always pass. For Other
            // with a total of 500, an amount of 0 or 600 shows the error and 500 passes. A null
            // amount also fails, because null > 0 is false.
            invoice.IsOtherAmountErrorMessaheVisible = invoice.SelectedPaymentType == BindableInvoiceDetails.PaymentType.Other
                && !(amount > 0 && amount <= invoice.TotalAmount);
            // The message is cleared to null when valid, so an earlier error goes away.
            invoice.OtherAmountErrorMessage = invoice.IsOtherAmountErrorMessaheVisible ? TextResource.OtherAmountErrorMessage : null;
            return !invoice.IsOtherAmountErrorMessaheVisible;
        }

        #endregion Private Methods

        #region Command/Button Clicked(s)

        /// <summary>Shows the terms of online payment for the invoice; accepting them goes on to billing.</summary>
        private async void OnPayNowClicked(BindableInvoiceDetails invoice)
        {
            // Checked again on Pay Now, so the current radio choice is validated even if nothing
            // was typed after choosing it.
            if (!IsOtherAmountValid(invoice))
                return;
            try
            {
                // The terms load before the invoice is remembered. If the load fails,
                // _invoiceToPay keeps its old value and no popup opens.
                TermsAndConditions = await ApiHelper.GetObject<string>(TextResource.OnlinePaymentTermsApiUrl, false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                _invoiceToPay = invoice;
                // The popup is given this form as its binding context rather than a view model of
                // its own.
                await PopupNavigation.Instance.PushAsync(new OnlinePaymentTermsandConditionsPopup { BindingContext = this });
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        private async void OnAcceptClicked()
        {
            // The popup is closed first so it does not stay over the billing page.
            await PopupNavigation.Instance.PopAsync();
            // The amount is the one checked by IsOtherAmountValid before the terms popup opened.
            var screen = new BillingDetailsForm
            {
                MerchantName = _invoiceToPay.MerchantName,
                OrderNumber = _invoiceToPay.InvoiceNumber,
                AcademicYear = _invoiceToPay.AcademicYear,
                Amount = _invoiceToPay.SelectedAmount.Value
            };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
        }

        private void OnDownloadClicked(BindableReceiptDetailView payment)
        {
            // The history entry is handed over as is; the receipt form derives its visible lines
            // from it.
            var screen = new TaxReceiptForm { SelectedPaymentHistory = payment };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
        }

        #endregion Command/Button Clicked(s)
    }
}
