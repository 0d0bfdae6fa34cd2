using pelriTia.MobileApp.Forms.Popup;
using Rg.Plugins.Popup.Pages;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    /// <summary>
    /// A student's birthday greeting; its Form closes it and shows the next student's.
    /// </summary>
    public partial class BirthdayPopup : PopupPage
    {
        public BirthdayPopup(BirthdayPopupForm form)
        {
            InitializeComponent();
            BindingContext = form;
        }
    }
}
