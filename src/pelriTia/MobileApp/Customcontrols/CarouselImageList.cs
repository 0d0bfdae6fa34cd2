/*
 * FlowListView subclass that declares an int-carrying SelectionChanged event; its constructor and
 * binding-context override add nothing beyond the base behavior.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using pelriTia.MobileApp.CustomRenderers;
using Plugin.Media.Abstractions;
using System;
using FFImageLoading.Transformations;
using DynamicData.Kernel;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Forms;
using DLToolkit.Forms.Controls;

namespace pelriTia.MobileApp.Customcontrols
{
    public class CarouselImageList : FlowListView
    {

        public event EventHandler<int> SelectionChanged;

        public CarouselImageList()
        {

        }


        protected override void OnBindingContextChanged()
        {
            // Calling the base keeps FlowListView's own binding-context handling running.
            base.OnBindingContextChanged();
        }


    }
}
