/*
 * Shows a ReportCardForm in a white popup and, when the device back button is pressed, publishes
 * that form through MessagingCenter before the default back handling runs.
 */
using pelriTia.MobileApp.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportCardFilterPage : PopupPage
    {
        #region Constructor
        public ReportCardFilterPage(ReportCardForm reportCardForm)
        {
            InitializeComponent();

            this.BindingContext = reportCardForm;

            reportCardFilterPage.BackgroundColor = Color.White;
        }
        #endregion

        #region Back Button Pressed Method

        protected override bool OnBackButtonPressed()
        {
            // Subscribers receive this only if they register for sender type ReportCardForm under
            // this exact message name.
            MessagingCenter.Send(this.BindingContext as ReportCardForm, "ReportFilterBackClicked");

            return base.OnBackButtonPressed();
        }
        #endregion
    }
}
