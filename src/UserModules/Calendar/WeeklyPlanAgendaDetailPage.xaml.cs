namespace pelriTia.MobileApp.Views.UserModules.Calendar
{
    using Microsoft.Maui.Controls;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyPlanAgendaDetailPage : ContentPage
    {
        /// <summary>
        /// BindingContext is never set here; whoever creates this page must assign it.
        /// </summary>
        public WeeklyPlanAgendaDetailPage()
        {
            InitializeComponent();
        }
    }
}
