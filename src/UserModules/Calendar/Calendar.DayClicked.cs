/*
 * Limits the calendar to dates from now onward, and stores each tapped day, converted by a
 * time-zone helper, as the bound form's SelectedDate.
 */
using System;
using pelriTia.MobileApp.Controls;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Calendar;

public partial class Calendar : ContentPageBase<CalendarForm>
{
	public Calendar()
	{
		InitializeComponent();
		CalenderDays.MinimumDate = DateTime.Now;
		// 365 * 5 gives 1825 days ahead, with no allowance for leap days.
		CalenderDays.MaximumDate = DateTime.Now.AddDays(365 * 5);
    }

    private void CalendarView_OnDayClicked(object sender, DayClickedEventArgs e)
    {
		// Strips the time of day before the time-zone conversion.
		var selectedDateTime = e.Date.Date;
		selectedDateTime = GlobalFunction.GetTimeForCurrentTimeZone(selectedDateTime);
		((CalendarForm)BindingContext).SelectedDate = selectedDateTime;
	}
}
