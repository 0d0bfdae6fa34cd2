/*
 * Shows the online payments dashboard for a student. The constructor hides the Shell tab bar,
 * flyout and nav bar and sets the shared page title. OnAppearing initialises the view model and
 * binds its payments and totals lists to the page while a busy overlay is shown. Setting
 * BusyParentindicator drives that overlay through UpdateIsBusyColor. Back presses navigate by
 * Shell route, and both tap handlers raise a reload counter kept in Preferences.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Extensions;
using pelriTia.Common.Framework.AppSettingsConfiguration;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Controls;
using pelriTia.MobileApp.CustomControls;
using pelriTia.MobileApp.Library;
using pelriTia.MobileApp.Message;
using pelriTia.MobileApp.Services;
using pelriTia.MobileApp.Views.UserModules.AttendanceSystem;
using pelriTia.MobileApp.Views.UserModules.HomeworkAndCoursework;
using pelriTia.MobileApp.Views.UserModules.Library;
using pelriTia.MobileApp.Views.UserModules.Login;
using pelriTia.Portal.ViewModels;
using pelriTia.Portal.ViewModels.BaseModels;
using Mopups.PreBaked.Services;
namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment;
public partial class OnlinePaymentPage : ContentPage
{
    bool _busyParentindicator;
    public bool BusyParentindicator
    {
        get { return _busyParentindicator; }
        set
        {
            // The field is stored before the overlay is updated, so readers of the property see
            // the new state even if the overlay update throws.
            _busyParentindicator = value;
            UpdateIsBusyColor(this, _busyParentindicator);
        }
    }
    public OnlinePaymentPage()
    {
        InitializeComponent();
        Shell.SetTabBarIsVisible(this, false);
        Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
        Shell.SetNavBarIsVisible(this, false);
        ServiceHelper.CurrentPageTitle = $"{ST.HomeOnlinePaymentText}";
    }

    /// <summary>
    /// This event fires on back button
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        var menuPages = ServiceHelper.GetCurrentModulePages("");
        // Goes to the module's endpoint unless the app is already there or on the menu page;
        // otherwise it falls back to the menu page.
        if (menuPages != null && ServiceHelper.Current!= menuPages.URLEndPoint && ServiceHelper.Current != "OpenAMenuModulePage")
            Shell.Current.GoToAsync($"///{menuPages.URLEndPoint}");
        else
            Shell.Current.GoToAsync("///OpenAMenuModulePage");
        // Returning true stops the platform's default back navigation, so only the Shell route
        // above is taken.
        return true;
    }
    public void UpdateIsBusyColor(object sender, bool Color)
    {
        // Any sender that is not a ContentPage is ignored.
        if ((sender as ContentPage) == null) return;
        if (Color)
        {
            (sender as ContentPage).FindByName<ActivityIndicator>("ParentActivityIndicator").IsRunning = Color;
            // Alpha 128 of 255 gives a roughly half-opaque black layer that dims the form while
            // loading.
            FormFader.BackgroundColor = Color ? Microsoft.Maui.Graphics.Color.FromRgba(0, 0, 0, 128) : null;
        }
        else
        {
            (sender as ContentPage).FindByName<ActivityIndicator>("ParentActivityIndicator").IsRunning = Color;
            FormFader.BackgroundColor = null;
        }
    }
    /// <summary>
    /// Guards against a second load starting while an earlier OnAppearing is still awaiting
    /// InitAsync.
    /// </summary>
    bool _isLoading = false;
    protected override async void OnAppearing()
    {
        try
        {
            base.OnAppearing();
            if (!_isLoading)
            {
                _isLoading = true;
                if (BusyParentindicator == false)
                {
                    BusyParentindicator = true;
                    OnlinePaymentViewModel onlinePaymentViewModel = ((OnlinePaymentViewModel)BindingContext);
                    await onlinePaymentViewModel.InitAsync(false);
                    // The lists are bound only after InitAsync completes, so the view model
                    // collections are filled first.
                    onlinePaymentPage.BeamPayments.ItemsSource = onlinePaymentViewModel.OnlinePayments;
                    onlinePaymentPage.GetByStudentIdDashboardTotals.ItemsSource = onlinePaymentViewModel.GetByStudentIdDashboardTotalsList;
                    BusyParentindicator = false;
                }
                _isLoading = false;
            }
        
        }
        catch (Exception ex)
        {
            // Both flags are reset so the next appearance can try loading again, and the error
            // text is shown as a short toast.
            _isLoading = false;
            BusyParentindicator = false;
            await ServiceHelper.Toast.Show($"{ex.Message}", ToastDuration.Short);
        }
    }

    /// <summary>
    /// To increase the stored dashboard reload count
    /// </summary>
    private void ReloadDashboard_Tapped(object sender, EventArgs e)
    {
        int DashBoardReloadCount = Preferences.Get("DashBoardReloadCount", 0);
        // The counter only grows once it is already positive: a missing key reads as 0 and stays
        // 0, while a stored 2 becomes 3.
        if (DashBoardReloadCount > 0)
        {
            DashBoardReloadCount += 1;
            Preferences.Set("DashBoardReloadCount", DashBoardReloadCount);
        }
    }

    /// <summary>
    /// To handle the date label expanding and contracting along with payments list related info on top of the page
    /// </summary>
    private void OnlinePaymentDate_Tapped(object sender, EventArgs e)
    {
        (this.BindingContext as OnlinePaymentViewModel).DateLabelExpandandContract.ExecuteAsync("Online Payments");
        // Uses the same counter rule as ReloadDashboard_Tapped, so a stored 0 stays 0.
        int DashBoardReloadCount = Preferences.Get("DashBoardReloadCount", 0);
        if (DashBoardReloadCount > 0)
        {
            DashBoardReloadCount += 1;
            Preferences.Set("DashBoardReloadCount", DashBoardReloadCount);
        }
    }
}
