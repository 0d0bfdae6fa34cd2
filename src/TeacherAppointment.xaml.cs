using pelriTia.MobileApp.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    /// <summary>
    /// The teacher appointment class.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeacherAppointment : ContentPageBase<TeacherAppointmentForm>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TeacherAppointment" /> class.
        /// </summary>
        public TeacherAppointment()
        {
            // The tab view exists only after InitializeComponent, so the push-notification check
            // must follow it.
            InitializeComponent();
            if (AppSettings.Current.IsAppointmentFromPushNotifications)
            {
                this.beamAppointmentTab.SelectNext();
                // Clearing the flag makes the jump happen once per push notification; without the
                // reset, every later opening of this page would also skip ahead a tab.
                AppSettings.Current.IsAppointmentFromPushNotifications = false;
            }
        }

        /// <summary>
        /// Called when [back button pressed].
        /// </summary>
        /// <returns>
        ///  Always <c>true</c>, so the default back navigation is suppressed.
        /// </returns>
        protected override bool OnBackButtonPressed()
        {
            // A binding context that is not a ViewModelBase leaves the back press doing nothing.
            ViewModelBase viewModel = this.BindingContext as ViewModelBase;
            if (viewModel is not null)
            {
                viewModel.HandleMenuSelectionOnBack();
            }

            return true;
        }
    }
}
