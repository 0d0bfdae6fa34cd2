/*
 * Xamarin.Forms page typed on ConductDetailForm whose constructor only loads its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace pelriTia.MobileApp.Views {
    public partial class ConductDetailPage : pelriTia.MobileApp.Views.ContentPageBase<pelriTia.MobileApp.Forms.ConductDetailForm> {
        
        public ConductDetailPage() {
            // Without this call, no XAML-declared controls exist.
            this.InitializeComponent();
        }
    }
}
