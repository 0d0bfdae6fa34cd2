using pelriTia.MobileApp.Constants;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyMarksPage : ContentPageBase<DailyMarksForm>
    {
    }
}
