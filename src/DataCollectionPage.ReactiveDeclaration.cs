using ReactiveUI;
using ReactiveUI.XamForms;
using FFImageLoading.Forms;
using System.Reactive.Linq;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Controls;
using pelriTia.Portal.ViewModels;


namespace pelriTia.MobileApp.Views
{
    public partial class DataCollectionPage : ContentPageBase<DataCollectionForm>
    {
    }
}
