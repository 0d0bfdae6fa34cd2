/*
 * Page that binds to one of three view models, chosen by constructor overload; each overload first
 * runs the parameterless constructor to build the layout.
 */
using pelriTia.MobileApp.ViewModels.Medical;
using pelriTia.Portal.ViewModels.Common.MainPage;
using pelriTia.Portal.ViewModels.Communication.Inbox;
using pelriTia.Portal.ViewModels.UserModules.Medical;

namespace pelriTia.MobileApp.Views.UserModules.Medical;

public partial class MedicalPage : ContentPage
{
	public MedicalPage()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Only the property matching the chosen overload is set; the other two stay null.
	/// </summary>
	public MedicalPage(MedicalViewModel viewModel) : this()
	{
		this.UserVM = viewModel;
		this.BindingContext = this.UserVM;
	}
	public MedicalPage(InboxVM vm) : this()
	{
		this.InboxVM = vm;
		this.BindingContext = this.InboxVM;
	}
	public MedicalPage(MainPageVM vm) : this()
	{
		this.MainVM = vm;
		this.BindingContext = this.MainVM;
	}

	#region Properties
	public InboxVM? InboxVM { get; }
	public MainPageVM? MainVM { get; }
	/// <summary>
	/// Assigning this after construction does not change BindingContext.
	/// </summary>
	public MedicalViewModel? UserVM { get; set; }
	#endregion
}
