using ReactiveUI;
using ReactiveUI.XamForms;
using FFImageLoading.Forms;
using System.Reactive.Linq;
using Xamarin.Forms.Xaml;
using FontAwesome = IconFonts.FontAwesome;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Controls;
using pelriTia.Portal.ViewModels;
using pelriTia.MobileApp.Services;
using pelriTia.MobileApp.ViewModels;
using Plugin.DownloadManager.Abstractions;

using DLToolkit.Forms.Controls;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataCollectionPage : ContentPageBase<DataCollectionForm>
    {
    }
}
