using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq.Expressions;
using ReactiveUI;
using ReactiveUI.XamForms;
using Rg.Plugins.Popup.Events;
using pelriTia.MobileApp.Controls;
using System.Reactive;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    public partial class DataCollectionPage : ContentPageBase<DataCollectionForm>
    {
    }
}
