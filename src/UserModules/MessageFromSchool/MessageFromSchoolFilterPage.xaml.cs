/*
 * A page with no logic; its constructor only loads its XAML-declared layout.
 */
namespace pelriTia.MobileApp.Views.UserModules.MessageFromSchool;

public partial class MessageFromSchoolFilterPage : ContentPage
{
    public MessageFromSchoolFilterPage()
	{
		InitializeComponent();
	}
}
