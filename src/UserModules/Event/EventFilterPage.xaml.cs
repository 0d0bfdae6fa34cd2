/*
 * Code-behind for a MAUI page whose constructor only loads the layout declared in its paired XAML
 * file.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.UserManagement;
using pelriTia.Portal.ViewModels.ViewModels;
using pelriTia.Portal.ViewModels.ViewModels.Communication;
using pelriTia.Portal.ViewModels.ViewModels.User;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace pelriTia.MobileApp.Views.UserModules.Event;

public partial class EventFilterPage : ContentPage
{
    #region Constructors
    public EventFilterPage()
    {
        // Generated from the XAML, this builds the controls; any code touching named elements must
        // come after it, or those fields are still null.
        InitializeComponent();
    }
    #endregion
}
