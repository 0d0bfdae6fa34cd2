using System.Reactive.Disposables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;
using pelriTia.MobileApp.Views;
using pelriTia.MobileApp.Forms;
using Xamarin.Essentials;
using pelriTia.Portal.ViewModels.UserModules.FinancialStatus;
using pelriTia.Common.Framework;
using pelriTia.Portal.ViewModels.Login;
using pelriTia.Portal.ViewModels.Common;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels.UserModules.ActiveClasses;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinancialStatusPage : ContentPageBase<FinancialStatusForm>
    {
    }
}
