/*
 * Xamarin.Forms page for the bus tracking screen, typed on BusTrackingForm through
 * ContentPageBase. It intercepts the hardware back button and hands it to the bound view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;
using System.Text.Json;

using pelriTia.MobileApp.Forms;

using AutoMapper;
using Akavache;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json.Linq;
using System.Reactive.Linq;
using ReactiveUI;

namespace pelriTia.MobileApp.Views
{
    /// <summary>
    /// Bus Tracking View
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusTracking : ContentPageBase<BusTrackingForm>
    {
        /// <summary>
        /// constructor
        /// </summary>
        public BusTracking()
        {
            // Builds the page from its XAML markup, which the XamlCompilation attribute compiles
            // at build time.
            InitializeComponent();
        }

        /// <summary>
        /// On Back Button Pressed
        /// </summary>
        /// <returns>return flag</returns>
        protected override bool OnBackButtonPressed()
        {
            // Skipped when the binding context is null or not a ViewModelBase.
            if (BindingContext is ViewModelBase viewModel)
            {
                viewModel.HandleMenuSelectionOnBack();
            }

            // True marks the press as handled, so Xamarin.Forms never pops the page itself.
            return true;
        }

    }
}
