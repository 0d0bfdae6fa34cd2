/*
 * XAML-backed registration page whose base class is typed with KGInformationForm; its constructor
 * only loads the markup.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms.UserModules.Registration;

namespace pelriTia.MobileApp.Views.UserModules.Registration
{
    public partial class KGInformationPage : ContentPageBase<KGInformationForm>
    {
        public KGInformationPage()
        {
            // Builds the XAML-declared elements; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
