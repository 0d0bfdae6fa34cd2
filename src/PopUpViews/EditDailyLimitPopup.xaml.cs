using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using CommunityToolkit.Maui.Views;

namespace pelriTia.MobileApp.Views.PopUpViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EditDailyLimitPopup : CommunityToolkit.Maui.Views.Popup
{
    public EditDailyLimitPopup()
	{
        InitializeComponent();

    }


    /// <summary>
    /// Wired to Cancel's Clicked in the XAML; keep the name in sync.
    /// </summary>
    void MenuClosedClick(object sender, EventArgs eventArgs)
    {
        // Dismisses without saving.
        Close();
    }

}
