using pelriTia.MobileApp.Forms.UserModules.TeacherEvaluation;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.TeacherEvaluation
{
    /// <summary>The teacher evaluation page: the common header with the form's page title.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeacherEvaluationPage : ContentPageBase<TeacherEvaluationForm>
    {
        public TeacherEvaluationPage()
        {
            InitializeComponent();
        }
    }
}
