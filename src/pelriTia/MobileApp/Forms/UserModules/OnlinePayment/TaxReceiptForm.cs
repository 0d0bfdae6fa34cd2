/*
 * Shows the tax receipt of one payment entry passed in through SelectedPaymentHistory. Computed
 * properties decide which amount lines appear. Back pushes a fresh invoices page.
 */
using System;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.OnlinePayment
{
    /// <summary>The tax receipt of a payment, from the history or after a successful payment.</summary>
    public class TaxReceiptForm : ViewModelBase
    {
        #region Variable(s)

        private BindableReceiptDetailView _selectedPaymentHistory;

        #endregion Variable(s)

        #region Public Properties

        public ICommand BackClickCommand { get; set; }

        public BindableReceiptDetailView SelectedPaymentHistory
        {
            get { return _selectedPaymentHistory; }
            set { this.RaiseAndSetIfChanged(ref _selectedPaymentHistory, value); }
        }

        /// <summary>
        /// These read the entry but raise no change notices of their own, so they reflect the entry
        /// present when the page binds.
        /// </summary>
        public string ParentName => SelectedPaymentHistory?.ParentName;
        /// <summary>
        /// With no entry, ?. gives null and null &gt; 0 is false, so the line is hidden; a fee of 0
        /// hides it too.
        /// </summary>
        public bool IsAdvFeeShow => SelectedPaymentHistory?.AdvanceFee > 0;
        public bool IsVATShow => SelectedPaymentHistory?.TotalVAT > 0;
        /// <summary>
        /// The total line shows when either extra amount exists. An advance fee of 100 with VAT 0
        /// shows it; both at 0 hide it.
        /// </summary>
        public bool IsTotalAmountShow => IsAdvFeeShow || IsVATShow;

        #endregion Public Properties

        #region Constructor(s)

        public TaxReceiptForm() : base()
        {
            PageTitle = TextResource.OnlinePaymentPageTitle;
            BackVisible = true;
            // Back pushes a new OnlinePaymentForm instead of returning, so its data loads again.
            BackClickCommand = new Command(() => HostScreen.Router.Navigate.Execute(new OnlinePaymentForm()).Subscribe());
        }

        #endregion Constructor(s)
    }
}
