/*
 * A compiled-XAML page whose generic base class is typed to DailyMarksFilterForm.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyMarksFilter : ContentPageBase<DailyMarksFilterForm>
    {
        public DailyMarksFilter()
        {
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
