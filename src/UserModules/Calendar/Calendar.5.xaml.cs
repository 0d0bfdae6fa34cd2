using Mopups.Services;
using pelriTia.MobileApp.Controls;
using pelriTia.MobileApp.ViewModels.Calendar;
using pelriTia.MobileApp.Views.UserModules.Common;
using pelriTia.MobileApp.ViewModels.Calendar;

namespace pelriTia.MobileApp.Views.UserModules.Calendar;

public partial class Calendar : ContentPage
{
    public Calendar()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Reopens the list with the page to return to: the calendar page when opened from the
    /// dashboard, otherwise the home page.
    /// </summary>
    private void OnFilterClicked(object sender, EventArgs e)
    {
        if (BindingContext is CalendarViewModel _ViewModel)
        {
            if (_ViewModel.IsFromDashboard)
            {
                _ViewModel.ShowListCommand.Execute(DashboardPage.CalendarPage);
            }
            else
            {
                _ViewModel.ShowListCommand.Execute(DashboardPage.HomePage);
            }
        }
    }
    /// <summary>
    /// Raised by the pupil filter's StudentFilterTapped event; reloads entries for the new pupil or
    /// group selection.
    /// </summary>
    private void OnFilterChanged(object sender, EventArgs args)
    {
        if (this.BindingContext is CalendarViewModel viewModel)
        {
            viewModel.FAssignmentRefresh();
        }
    }
}
