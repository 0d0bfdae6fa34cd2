/*
 * Declares a Xamarin.Forms page typed to CommunicationDetailsForm through ContentPageBase; its
 * layout comes from the XAML file named in its attributes, compiled at build time, and is built
 * when the constructor runs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using Xamarin.Forms.GoogleMaps;
using CarouselView.FormsPlugin.Abstractions;

namespace pelriTia.MobileApp.Views
{
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views/UserModules/Communication/CommunicationDetails.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CommunicationDetails: ContentPageBase<pelriTia.MobileApp.Forms.CommunicationDetailsForm>
    {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private ContentPageBase<pelriTia.MobileApp.Forms.CommunicationDetailsForm> communicationdetails;
        
        public CommunicationDetails()
        {
            // Builds the XAML-defined elements, so any later constructor code that touches named
            // elements must come after this call.
            this.InitializeComponent();
        }
    }
}
