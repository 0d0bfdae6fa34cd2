/*
 * Builds the exam page in code, binding its views to BindingContext properties such as
 * ExamScheduleList.
 */
using Xamarin.Forms;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
	public partial class ExamPage : ContentPageBase<ExamForm>
	{
		private void InitializeComponent()
		{
			var intToBoolValueConverter = new IntToBoolValueConverter();
			var resourceDictionary = new ResourceDictionary
			{
				{ "SelectedItemConverter", new SelectedItemEventArgsToSelectedItemConverter() },
				{ "VisiblityConverter", new VisiblityConverter() },
				{ "intToBoolValueConverter", intToBoolValueConverter },
				{ "dateTimeFormatConverter", new DateTimeFormatConverter() },
				{ "AttachmentFileStatusToSourceConverter", new AttachmentFileStatusToSourceConverter() },
				{ "attachmentFileToImageSourceConverter", new AttachmentFileToImageSourceConverter() }
			};

			exam = this;
			if (StyleId == null) StyleId = "exam";

			Title = "Safe Area";
			SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
			NavigationPage.SetHasNavigationBar(this, false);
			SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

			Resources = resourceDictionary;
			var mainLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			mainLayout.BackgroundColor = (Color)LookupStaticResource("BorderColor");

			var swipeGestureRecognizer = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
			swipeGestureRecognizer.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
			mainLayout.GestureRecognizers.Add(swipeGestureRecognizer);

			var contentLayout = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand };

			var header = new ContentView
			{
				ControlTemplate = (ControlTemplate)LookupStaticResource("BeamHeader"),
				VerticalOptions = LayoutOptions.StartAndExpand,
				BackgroundColor = Color.White
			};
			contentLayout.Children.Add(header);

			var noRecordLayout = new StackLayout { Padding = new Thickness(15, 10, 15, 0) };
			noRecordLayout.SetBinding(IsVisibleProperty, new Binding("IsNoRecordMsg"));
			var noRecordFrame = new Frame
			{
				Padding = new Thickness(10),
				HasShadow = false,
				CornerRadius = 5f,
				IsClippedToBounds = true,
				BorderColor = (Color)LookupStaticResource("BorderColor"),
				BackgroundColor = Color.White
			};
			var noRecordLabel = new Label
			{
				Text = "No exams assigned",
				Style = (Style)LookupStaticResource("DescriptionLabelStyle")
			};
			noRecordFrame.Content = noRecordLabel;
			noRecordLayout.Children.Add(noRecordFrame);
			contentLayout.Children.Add(noRecordLayout);

			var defaultExamLayout = new StackLayout
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.StartAndExpand
			};
			var defaultExamFrame = new Frame
			{
				BackgroundColor = Color.White,
				Padding = new Thickness(18, 5, 5, 5)
			};
			defaultExamFrame.SetBinding(IsVisibleProperty, new Binding("ExamScheduleList.Count", converter: intToBoolValueConverter));
			defaultExamFrame.BorderColor = (Color)LookupStaticResource("BorderColor");
			defaultExamFrame.HasShadow = false;

			var defaultExamDetails = new StackLayout { Padding = new Thickness(2, 2, 2, 2) };
			var titleLabel = new Label { VerticalOptions = LayoutOptions.EndAndExpand };
			titleLabel.SetBinding(Label.TextProperty, new Binding("DefaultExamSchedule.ExamName"));
			titleLabel.Style = (Style)LookupStaticResource("TitleLabelStyle");
			defaultExamDetails.Children.Add(titleLabel);

			var descriptionLabel = new Label { VerticalOptions = LayoutOptions.StartAndExpand };
			descriptionLabel.SetBinding(Label.TextProperty, new Binding("DefaultExamSchedule.Description"));
			descriptionLabel.Style = (Style)LookupStaticResource("DescriptionLabelStyle");
			descriptionLabel.TextColor = (Color)LookupStaticResource("LightGrayColor");
			defaultExamDetails.Children.Add(descriptionLabel);

			defaultExamFrame.Content = defaultExamDetails;
			var routineTap = new TapGestureRecognizer();
			routineTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowExamRoutine"));
			defaultExamFrame.GestureRecognizers.Add(routineTap);
			defaultExamLayout.Children.Add(defaultExamFrame);
			contentLayout.Children.Add(defaultExamLayout);

			var listLayout = new StackLayout
			{
				Padding = new Thickness(20, 0, 20, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand
			};

			listView = new SwipeGestureListview
			{
				HasUnevenRows = true,
				VerticalScrollBarVisibility = ScrollBarVisibility.Never,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				SelectionMode = ListViewSelectionMode.None
			};
			if (listView.StyleId == null) listView.StyleId = "listView";
			listView.SetBinding(ListView.ItemsSourceProperty, new Binding("ExamScheduleList", BindingMode.TwoWay));
			listView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedExamSchedule", BindingMode.TwoWay));
			listView.SeparatorVisibility = SeparatorVisibility.None;
			listView.SetBinding(IsVisibleProperty, new Binding("ExamScheduleList.Count", converter: intToBoolValueConverter));
			listView.BackgroundColor = (Color)LookupStaticResource("ListViewBackgroundColor");
			listView.ItemTemplate = new DataTemplate(CreateExamCell);
			listLayout.Children.Add(listView);
			contentLayout.Children.Add(listLayout);

			mainLayout.Children.Add(contentLayout);

			var footerLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.EndAndExpand,
				HeightRequest = 65.0
			};
			var footerMenu = new ContentView
			{
				ControlTemplate = (ControlTemplate)LookupStaticResource("BeamFooterMenuTemplate"),
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			footerLayout.Children.Add(footerMenu);
			mainLayout.Children.Add(footerLayout);

			var grid = new Grid();
			grid.Children.Add(mainLayout);
			Content = grid;
		}

		private object LookupStaticResource(string key)
		{
			// Keys in the page's own dictionary win; any other key falls back to application-wide
			// resources.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
