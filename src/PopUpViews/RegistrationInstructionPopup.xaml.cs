using CommunityToolkit.Maui.Views;

namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class RegistrationInstructionPopup
{
	public RegistrationInstructionPopup()
	{
		InitializeComponent();
	}

    /// <summary>
    /// Only way to dismiss, since tapping outside is disabled.
    /// </summary>
    private void MenuClosedClick(object? sender, EventArgs eventArgs)
    {
        this.Close();
    }
}
