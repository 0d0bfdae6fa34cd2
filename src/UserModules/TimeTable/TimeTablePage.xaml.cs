/*
 * MAUI page code-behind that routes hardware back presses to its bound view model.
 */
using pelriTia.MobileApp.Forms;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.TimeTable;

public partial class TimeTablePage : ContentPage
{
    public TimeTablePage()
    {
        InitializeComponent();
    }

    protected override bool OnBackButtonPressed()
    {
        if (BindingContext is ViewModelBase viewModel)
        {
            viewModel.HandleMenuSelectionOnBack();
        }
        // Returning true marks the press as handled, which blocks default back navigation even
        // when no ViewModelBase is bound.
        return true;
    }
}
