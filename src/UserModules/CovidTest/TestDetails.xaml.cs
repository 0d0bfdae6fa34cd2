using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui;
using System;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views.UserModules.CovidTest;

public partial class TestDetails : ContentPage
{
    public TestDetails()
    {
	    InitializeComponent();

        // Rows change height when an entry's details are shown or hidden; "ExpandCollapse"
        // triggers a native refresh so the list re-measures them. The handler is never
        // unsubscribed here.
        Microsoft.Maui.Controls.MessagingCenter.Subscribe<string>("", "ExpandCollapse", (arg) =>
        {
            ForceNativeTableUpdate(listview);
        });
    }

    protected override bool OnBackButtonPressed()
    {
        var pageContext = this.BindingContext as ViewModelBase;
        if (pageContext != null)
        {
            pageContext.HandleMenuSelectionOnBack();
        }
        // Returning true always suppresses the default back navigation, even without a
        // ViewModelBase context.
        return true;
    }     

    public void ForceNativeTableUpdate(ListView listView)
    {
        if (listView.Handler != null)
        {
            // Only on Android is the platform view a RecyclerView; elsewhere the cast yields null
            // and nothing is refreshed.
            var nativeTable = listView.Handler.PlatformView as AndroidX.RecyclerView.Widget.RecyclerView;
            var adapter = nativeTable?.GetAdapter();
            adapter?.NotifyDataSetChanged();
        }
    }
}
