using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views
{
    public partial class ProcessingIndicatorPage : ContentPage
    {
        public ProcessingIndicatorPage()
        {
            // Loads the XAML, which binds the spinner to AppSettings.Current's IsBusy.
            InitializeComponent();
        }
    }
}
