using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    public partial class CommunicationMessageTypePopup : CommunityToolkit.Maui.Views.Popup
    {
        /// <summary>
        /// Set BindingContext first; taps pass "inbox" or "sent" to its MessageTypeSelectedCommand.
        /// </summary>
        public CommunicationMessageTypePopup()
        {
            InitializeComponent();
        }
    }
}
