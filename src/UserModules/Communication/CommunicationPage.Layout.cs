/*
 * Builds the page's layout in code: a four-row grid with header, student picker, a message list
 * that sends selections to a bound command, and a footer with compose button.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Behaviors;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.Forms;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace pelriTia.MobileApp.Views.UserModules.Communication
{
	public partial class CommunicationPage : ContentPage
	{
		/// <summary>
		/// Assigns communicationPage and beamListview, so both are non-null once this returns, as
		/// these attributes tell the nullable checker.
		/// </summary>
		[MemberNotNull("communicationPage")]
		[MemberNotNull("beamListview")]
		private void InitializeComponent()
		{
			communicationPage = this;

			var resources = new ResourceDictionary();
			resources.Add("VisiblityConverter", new VisiblityConverter());
			resources.Add("TitleFontWeightConverter", new TitleFontWeightConverter());
			resources.Add("IntToBoolValueConverter", new IntToBoolValueConverter());
			resources.Add("TodaysDateTimeConverter", new TodaysDateTimeConverter());
			resources.Add("TruncateSenderNameConverter", new TruncateSenderNameConverter());
			resources.Add("SentMessageStatusToIconConverter", new SentMessageStatusToIconConverter());

			this.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
			NavigationPage.SetHasNavigationBar(this, false);

			var mainGrid = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Colors.WhiteSmoke,
				RowDefinitions =
				{
					new RowDefinition(GridLength.Auto),
					new RowDefinition(GridLength.Auto),
					new RowDefinition(GridLength.Star),
					new RowDefinition(GridLength.Auto)
				},
				ColumnDefinitions =
				{
					new ColumnDefinition(GridLength.Star)
				},
				Margin = new Thickness(0, 0, 0, 0),
				Resources = resources
			};

			var swipeGesture = new SwipeGestureRecognizer
			{
				Direction = SwipeDirection.Right
			};
			swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
			mainGrid.GestureRecognizers.Add(swipeGesture);

			var header = new ContentView
			{
				ControlTemplate = (ControlTemplate)Application.Current.Resources["BeamHeader"],
				VerticalOptions = LayoutOptions.StartAndExpand,
				BackgroundColor = Colors.White
			};
			Grid.SetRow(header, 0);
			Grid.SetColumn(header, 0);
			mainGrid.Children.Add(header);

			var studentSelection = new ContentView
			{
				ControlTemplate = (ControlTemplate)Application.Current.Resources["BeamStudentSelection"],
				BackgroundColor = Colors.WhiteSmoke,
				Margin = new Thickness(0, 0, 0, 0)
			};
			Grid.SetRow(studentSelection, 1);
			Grid.SetColumn(studentSelection, 0);
			mainGrid.Children.Add(studentSelection);

			var contentLayout = new StackLayout
			{
				Margin = new Thickness(15, 0, 15, 15)
			};
			Grid.SetRow(contentLayout, 2);
			Grid.SetColumn(contentLayout, 0);

			var noMessageLayout = new StackLayout
			{
				Padding = new Thickness(0)
			};
			noMessageLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNoMessage"));

			var noDataLabel = new Label
			{
				Style = (Style)Application.Current.Resources["DescriptionLabelStyle"],
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Start
			};
			noDataLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound", BindingMode.TwoWay));

			var noDataFrame = new Frame
			{
				Padding = new Thickness(5, 0, 5, 5),
				HasShadow = false,
				CornerRadius = 5,
				IsClippedToBounds = true,
				BorderColor = Colors.WhiteSmoke,
				BackgroundColor = Colors.White,
				Content = noDataLabel
			};
			noMessageLayout.Children.Add(noDataFrame);
			contentLayout.Children.Add(noMessageLayout);

			var listView = new ListView
			{
				HasUnevenRows = true,
				VerticalOptions = LayoutOptions.FillAndExpand,
				SeparatorVisibility = SeparatorVisibility.None,
				BackgroundColor = Colors.Transparent,
				VerticalScrollBarVisibility = ScrollBarVisibility.Never
			};
			beamListview = listView;
			listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("BindableCommunicationMessageList", BindingMode.TwoWay));
			listView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedMessage", BindingMode.TwoWay));
			listView.ItemTemplate = new DataTemplate(LoadMessageTemplate);

			var itemSelectedBehavior = new EventToCommandBehavior
			{
				EventName = "ItemSelected"
			};
			itemSelectedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("ListTappedCommand"));
			itemSelectedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("SelectedMessage"));
			listView.Behaviors.Add(itemSelectedBehavior);
			contentLayout.Children.Add(listView);
			mainGrid.Children.Add(contentLayout);

			var footerLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.EndAndExpand,
				Margin = new Thickness(0, 0, 0, 0)
			};
			Grid.SetRow(footerLayout, 3);
			Grid.SetColumn(footerLayout, 0);

			var composeButton = new Button
			{
				ImageSource = ImageSource.FromFile("plus_icon.png"),
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Margin = new Thickness(0, 0, 20, 10),
				HeightRequest = 50,
				WidthRequest = 50,
				CornerRadius = 25,
				Padding = new Thickness(10)
			};
			composeButton.SetBinding(Button.CommandProperty, new Binding("ComposeMessageCommand"));
			AbsoluteLayout.SetLayoutFlags(composeButton, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutBounds(composeButton, new Rect(1, 1, 50, 50));
			composeButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
			footerLayout.Children.Add(composeButton);

			var footerMenu = new ContentView
			{
				ControlTemplate = (ControlTemplate)Application.Current.Resources["BeamFooterMenuTemplate"],
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			footerLayout.Children.Add(footerMenu);
			mainGrid.Children.Add(footerLayout);

			Content = mainGrid;
		}
	}
}
