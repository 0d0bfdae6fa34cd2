using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.ViewModels;
using ReactiveUI;
using ReactiveUI.XamForms;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyPage : ContentPageBase<SurveyForm>
    {
    }
}
