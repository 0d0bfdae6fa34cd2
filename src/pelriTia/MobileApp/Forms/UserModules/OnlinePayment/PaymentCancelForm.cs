/*
 * End page for a cancelled payment. It formats the cancel message with the order number set by
 * whoever opens it. Back pushes a new OnlinePaymentForm, which loads the invoices again.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.OnlinePayment
{
    /// <summary>The end of a cancelled payment: its message and the way back to the invoices.</summary>
    public class PaymentCancelForm : ViewModelBase
    {
        #region Public Properties

        public ICommand BackClickCommand { get; set; }
        public string OrderNumber { get; set; }
        /// <summary>
        /// Computed on each read with no change notice, so OrderNumber must be set before the page
        /// binds, for example in an object initializer.
        /// </summary>
        public string PaymentCancelledMessage => string.Format(TextResource.PaymentCancelledMessage, OrderNumber);

        #endregion Public Properties

        #region Constructor(s)

        public PaymentCancelForm() : base()
        {
            PageTitle = TextResource.OnlinePaymentPageTitle;
            BackVisible = true;
            BackClickCommand = new Command(() => HostScreen.Router.Navigate.Execute(new OnlinePaymentForm()).Subscribe());
        }

        #endregion Constructor(s)
    }
}
