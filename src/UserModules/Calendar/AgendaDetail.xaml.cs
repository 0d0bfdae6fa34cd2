/*
 * Declares a partial MAUI content page whose attribute ties it to its XAML file path.
 */
using Microcharts;
using Newtonsoft.Json;
using SkiaSharp;
using pelriTia.Portal.ViewModels;
using pelriTia.Common.Framework;
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views.UserModules.Calendar;

[Microsoft.Maui.Controls.Xaml.XamlFilePath("Views/UserModules/Calendar/AgendaDetail.xaml")]
public partial class AgendaDetail : ContentPage
{
	/// <summary>
	/// Takes no arguments and runs no statements of its own.
	/// </summary>
	public AgendaDetail()
    {
        
    }
}
