// Stand-in for the Android project's INativeServices: the native two-button alert, shown as the
// phone shows every alert.
using System;
using pelriTia.MobileApp.DependencyService;
using Xamarin.Forms;

namespace PhoneHost
{
    public class PhoneNativeServices : INativeServices
    {
        public async void ShowAlertWithTwoButtons(string title, string message, string positiveText, string negativeText, Action<bool> callback)
        {
            callback(await Application.Current.MainPage.DisplayAlert(title, message, positiveText, negativeText));
        }
    }
}
