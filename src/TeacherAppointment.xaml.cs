using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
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
            InitializeComponent();
            // The teachers are the list's group headers, each with its booked appointments.
            teacherAppointmentList.GroupHeaderTemplate = new DataTemplate(CreateTeacherCell);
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
