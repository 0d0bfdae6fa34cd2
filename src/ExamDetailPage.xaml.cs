/*
 * Code-behind for a XAML page compiled at build time, deriving from the generic ContentPageBase
 * with ExamDetailForm.
 */
using CarouselView.FormsPlugin.Abstractions;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamDetailPage : ContentPageBase<ExamDetailForm>
    {
        public ExamDetailPage()
        {
            // Loads the compiled XAML markup, which must happen before any of its elements are
            // used.
            InitializeComponent();
        }
    }
}
