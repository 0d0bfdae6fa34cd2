/*
 * Popup menu bound to a form object, with its list sized by item count and the back button
 * ignored.
 */
using pelriTia.MobileApp.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    public partial class RightMenuPanel : PopupPage
    {
        public RightMenuPanel()
        {
            var formobj = new RightMenuPanelForm(null);
            InitializeComponent();

            this.BindingContext = formobj;
            // Uses 50 units per row, so 4 items give 200.
            this.lstSettings.HeightRequest = formobj.MenuList.Count * 50;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the popup stays open.
            return true;
        }
    }
}
