/*
 * Code-behind for a XAML-compiled page built on a base class parameterized by
 * CommunicationDetailsForm; constructing it builds the markup-defined UI.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading;
using FFImageLoading.Cache;
using pelriTia.MobileApp.Services;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Core.Services.Notifications;
using System.Resources;
using pelriTia.MobileApp.Core.Extensions.Notifications;
using Plugin.Media;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationDetails : ContentPageBase<CommunicationDetailsForm>
    {       
        public CommunicationDetails() 
        {        
            // InitializeComponent loads the compiled XAML; without it the page would have no
            // declared visual tree or named elements.
            InitializeComponent();
        }      
    }
}
