/*
 * Sets up the agenda detail page, whose XAML is not compiled at build time and is loaded at
 * runtime by the constructor.
 */
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels.Web.Calendar;
using System.Linq;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System.Globalization;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;

namespace pelriTia.MobileApp.Views.UserModules.Calendar;

[XamlCompilation(XamlCompilationOptions.Skip)]
public partial class AgendaDetail : ContentPage
{
  public AgendaDetail()
    {
        // Creates the page's named XAML elements, so any code that uses them must run after this
        // call.
        InitializeComponent();
    }
}
