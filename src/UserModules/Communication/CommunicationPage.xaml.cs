/*
 * Page whose back-button override passes the press to a ViewModelBase binding context, if present,
 * and always marks it handled.
 */
using AutoMapper;
using pelriTia.MobileApp.Forms;
using pelriTia.Portal.ViewModels;

namespace pelriTia.MobileApp.Views.UserModules.Communication;

public partial class CommunicationPage : ContentPage
{
    IMapper _mapper;

    public CommunicationPage()
    {
        InitializeComponent();
    }

    protected override bool OnBackButtonPressed()
    {
        if (BindingContext is ViewModelBase viewModel)
        {
            viewModel.HandleMenuSelectionOnBack();
        }

        // True stops default back navigation, even when the context is null or another type.
        return true;
    }
}
