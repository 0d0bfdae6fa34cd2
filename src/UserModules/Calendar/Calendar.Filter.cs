using System;
using pelriTia.MobileApp.Forms;
using Rg.Plugins.Popup.Services;

namespace pelriTia.MobileApp.Views.UserModules.Calendar;

public partial class Calendar : ContentPageBase<CalendarForm>
{
    /// <summary>
    /// Opens the agenda filter over the calendar; its search narrows this page's list.
    /// </summary>
    private async void OnFilterClicked(object sender, EventArgs e)
    {
        if (BindingContext is CalendarForm _ViewModel)
        {
            await PopupNavigation.Instance.PushAsync(new AgendaFilterPage(_ViewModel));
        }
    }
}
