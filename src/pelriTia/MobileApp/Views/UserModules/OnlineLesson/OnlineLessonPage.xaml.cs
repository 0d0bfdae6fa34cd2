using pelriTia.MobileApp.Forms.UserModules.OnlineLesson;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.OnlineLesson
{
    /// <summary>The online lesson page: the common header with the form's page title.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlineLessonPage : ContentPageBase<OnlineLessonForm>
    {
        public OnlineLessonPage()
        {
            InitializeComponent();
        }
    }
}
