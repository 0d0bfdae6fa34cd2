/*
 * A popup page whose constructor only builds the layout declared in its paired XAML.
 */
using Rg.Plugins.Popup.Pages;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    public partial class CommunicationMessageTypePopup : PopupPage
    {
        public CommunicationMessageTypePopup()
        {
            // Named XAML elements are unset until this generated call runs.
            InitializeComponent();
        }
    }
}
