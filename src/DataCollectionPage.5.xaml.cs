using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq.Expressions;
using ReactiveUI;
using ReactiveUI.XamForms;
using Rg.Plugins.Popup.Events;
using pelriTia.MobileApp.Views.UserModules.Quizzes;
using pelriTia.MobileApp.IconFont;
using pelriTia.Portal.ViewModels.UserModules.Quizzes;
using pelriTia.MobileApp.Controls;
using System.Reactive;
using pelriTia.MobileApp.Forms;
using pelriTia.Portal.ViewModels.UserModules.DataCollection;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataCollectionPage : ContentPageBase<DataCollectionForm>
    {
    }
}
