using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Models.CalendarModels;
using pelriTia.MobileApp.ViewModels.UserModules.CalendarViewModels;
using pelriTia.MobileApp.Views.UserModules.Notification;
using pelriTia.Portal.ViewModels.AzureIntegration.Calendar;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;

namespace pelriTia.MobileApp.Views.UserModules.Calendar;

public partial class Calendar : ContentPage
{
	public Calendar()
	{
		InitializeComponent();
		// Together with DisableDaysBelowMinimumDate in the XAML, this stops users picking days
		// before today.
		CalenderDays.MinimumDate = DateTime.Now;
		CalenderDays.MaximumDate = DateTime.Now.AddDays(365 * 5);
    }

    private void CalendarView_OnDayClicked(object sender, DayClickedEventArgs e)
    {
		// Drops the time of day, so midnight of the clicked day goes into the time-zone
		// adjustment.
		var selectedDateTime = e.Date.Date;
		selectedDateTime = GlobalFunction.GetTimeForCurrentTimeZone(selectedDateTime);
		((CalenderViewModel)BindingContext).SelectedDate = selectedDateTime;
	}

    private void OnNotificationClicked(object sender, EventArgs e)
    {
	    new NotificationPage().Show(Shell.Current.Navigation);
    }
}
