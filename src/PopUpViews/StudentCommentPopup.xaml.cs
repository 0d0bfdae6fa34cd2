/*
 * Code-behind for a Rg.Plugins.Popup page whose constructor only loads its XAML layout.
 */
using Rg.Plugins.Popup.Pages;

namespace pelriTia.MobileApp.Views.PopUpViews;
public partial class StudentCommentPopup : PopupPage
{
	public StudentCommentPopup()
	{
        InitializeComponent();
    }
}
