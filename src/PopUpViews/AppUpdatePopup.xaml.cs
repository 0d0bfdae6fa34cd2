using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    public partial class AppUpdatePopup : Popup
    {
        public AppUpdatePopup()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Shown only when IsForceUpdate is false, so a forced update can never be skipped.
        /// </summary>
        private void LaterButton_Clicked(object sender, EventArgs e)
        {

            AppSettings.IsUpdateSkipped = true;
            Close();
        }
    }
}
