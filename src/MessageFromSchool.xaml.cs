/*
 * Page whose constructor advances beamMessageFromSchoolPage once when the push-notification alerts
 * setting is on, and whose back button hands navigation to the view model.
 */
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageFromSchool : ContentPageBase<MessageFromSchoolForm>
    {
        public MessageFromSchool()
        {
            InitializeComponent();
            if (AppSettings.Current.IsAlertsFromPushNotifications)
            {
                beamMessageFromSchoolPage.SelectNext();
                // Clearing the setting makes only the next construction advance.
                AppSettings.Current.IsAlertsFromPushNotifications = false;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            var bindingContext = BindingContext as ViewModelBase;
            bindingContext?.HandleMenuSelectionOnBack();
            // Returning true suppresses default back navigation, even when the binding context
            // isn't a ViewModelBase.
            return true;
        }
    }
}
