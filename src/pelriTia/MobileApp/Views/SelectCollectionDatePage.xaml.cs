/*
 * Code-behind of a XAML page that passes each tapped list item to the bound form's
 * DateSelectedCommand.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The collection dates of a books reservation; a tap chooses one.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCollectionDatePage : ContentPageBase<CollectionDateSelectionForm>
    {
        public SelectCollectionDatePage()
        {
            InitializeComponent();
        }

        void DateTapped(object sender, ItemTappedEventArgs e)
        {
            // With no ViewModel the null-conditional skips the command, so the tap does nothing.
            ViewModel?.DateSelectedCommand.Execute(e.Item);
        }
    }
}
