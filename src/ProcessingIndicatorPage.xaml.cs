/*
 * Popup page whose content is defined entirely in its XAML markup.
 */
using Rg.Plugins.Popup.Pages;

namespace pelriTia.MobileApp.Views
{
    public partial class ProcessingIndicatorPage : PopupPage
    {
        public ProcessingIndicatorPage()
        {
            // Builds the XAML-declared controls.
            InitializeComponent();
        }
    }
}
