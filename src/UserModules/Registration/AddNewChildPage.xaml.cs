using pelriTia.Portal.ViewModels;
using pelriTia.Common.Framework.Constants;
using pelriTia.Common.Framework.Extensions;
using pelriTia.MobileApp.Extensions;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Models;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNewChildPage : ContentPage
    {
        /// <summary>
        /// Neither this constructor nor the XAML sets BindingContext, so the Update buttons and
        /// swipe need one assigned elsewhere.
        /// </summary>
        public AddNewChildPage()
        {
            InitializeComponent();
        }
    }
}
