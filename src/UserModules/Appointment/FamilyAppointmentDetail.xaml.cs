/*
 * Code-behind for a XAML content page whose layout lives in markup.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.ViewModels;

namespace pelriTia.MobileApp.Views.UserModules.Appointment;

public partial class FamilyAppointmentDetail : ContentPage
{
    #region Constructors
    public FamilyAppointmentDetail()
    {
        // Loads the markup; named controls are null before this call.
        InitializeComponent();
    }
    #endregion
}
