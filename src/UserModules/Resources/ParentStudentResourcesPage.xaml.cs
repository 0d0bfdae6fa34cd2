using pelriTia.MobileApp.Forms;
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using System.CodeDom.Compiler;

namespace pelriTia.MobileApp.Views.UserModules.Resources;

[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/UserModules/Resources/ParentStudentResourcesPage.xaml")]
public partial class ParentStudentResourcesPage : global::Microsoft.Maui.Controls.ContentPage
{

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
	private global::Microsoft.Maui.Controls.ContentPage resourcesPage;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
	private global::Microsoft.Maui.Controls.ListView listView;

	public ParentStudentResourcesPage()
	{
		this.InitializeComponent();
		// Any "ExpandCollapse" message with an empty-string sender triggers a full list refresh.
		MessagingCenter.Subscribe<string>("", "ExpandCollapse", (arg) =>
		{
			this.ForceNativeTableUpdate(this.listView);
		}, null);
	}

	public void ForceNativeTableUpdate(ListView listView)
	{
		// Before the handler is attached there is no native view yet, so the refresh is skipped.
		if (listView.Handler != null)
		{
			if (listView.Handler.PlatformView is AndroidX.RecyclerView.Widget.RecyclerView nativeListView)
			{
				// Forces the Android RecyclerView to rebind every row so expanded or collapsed
				// sections redraw at their new size.
				nativeListView?.GetAdapter()?.NotifyDataSetChanged();
			}
		}
	}

	protected override bool OnBackButtonPressed()
	{
		if (this.BindingContext is ViewModelBase vm)
		{
			vm.HandleMenuSelectionOnBack();
		}
		// Returning true consumes the back press, so the page is never popped by the system;
		// navigation is left to the view model, and if the binding context is not a ViewModelBase
		// the press does nothing.
		return true;
	}
}
