using Xamarin.Forms;
using Xamarin.Forms.Xaml;



using pelriTia.Common.Framework;
using pelriTia.MobileApp.Forms;
using ReactiveUI;
using pelriTia.MobileApp.Models;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyMarksPage :  ContentPageBase<DailyMarksForm>
    {
    }
}
