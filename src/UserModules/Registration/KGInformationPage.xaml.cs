using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Xaml;
using pelriTia.MobileApp.Forms;
using Microsoft.Maui.Controls.Shapes;

namespace pelriTia.MobileApp.Views.UserModules.Registration
{
    public partial class KGInformationPage : global::Microsoft.Maui.Controls.ContentPage
    {
        public KGInformationPage()
        {
            // Buttons and right swipe bind to BindingContext commands; this constructor leaves
            // BindingContext unset.
            InitializeComponent();
        }
    }
}
