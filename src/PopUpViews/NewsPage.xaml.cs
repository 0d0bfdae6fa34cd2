/*
 * Code-behind for a XAML-compiled page typed to NewsForm through ContentPageBase; it adds nothing
 * beyond loading its markup.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPage : ContentPageBase<NewsForm>
    {
        public NewsPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();            
        }
    }
}
