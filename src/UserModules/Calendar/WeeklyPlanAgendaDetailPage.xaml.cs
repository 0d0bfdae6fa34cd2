/*
 * A XAML-compiled page tied to WeeklyPlanDetailFrom through ContentPageBase, adding nothing beyond
 * loading its markup.
 */
namespace pelriTia.MobileApp.Views.UserModules.Calendar
{
    using pelriTia.MobileApp.Forms.UserModules.Calendar;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyPlanAgendaDetailPage : ContentPageBase<WeeklyPlanDetailFrom>
    {
        public WeeklyPlanAgendaDetailPage()
        {
            // Builds the controls declared in the compiled XAML.
            InitializeComponent();
        }
    }
}
