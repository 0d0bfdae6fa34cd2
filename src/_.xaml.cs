using FFImageLoading.Forms;
using pelriTia.Common.Constants;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Model.Api.Models;
using pelriTia.MobileApp.Resources.Language;
using pelriTia.MobileApp.Services;
using pelriTia.MobileApp.ViewModels;
using Plugin.DownloadManager;
using Plugin.DownloadManager.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using ReactiveUI;
using ReactiveUI.XamForms;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using TEditor.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationDetails : ContentPageBase<CommunicationDetailsForm>
    {
    }
}
