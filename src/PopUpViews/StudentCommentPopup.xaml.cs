using CommunityToolkit.Maui.Views;

namespace pelriTia.MobileApp.Views.PopUpViews;
public partial class StudentCommentPopup : Popup
{
	public StudentCommentPopup()
	{
        // Sets no BindingContext; bindings need one exposing SelectedEntry and
        // SaveCommentClickCommand.
        InitializeComponent();
    }
}
