/*
 * Builds the test entry page in code: a header, a scrolling form with person, result, date,
 * location and upload sections, and Cancel and Save footer buttons, all bound by property path to
 * the page's binding context. Small factory methods build the repeated pieces: pickers,
 * radio-style result options, error labels and footer buttons. The location entry differs between
 * Android and iOS and is left out on other platforms. The side-menu swipe is attached to both the
 * main grid and the scroll grid.
 */
using Xamarin.Forms;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.CovidTest;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Controls;
using FFImageLoading.Forms;


namespace pelriTia.MobileApp.Views.UserModules.CovidTest;

public partial class AddTestDetails : ContentPageBase<AddTestDetailsForm>
{
	/// <summary>
	/// Builds the whole page in code; bindings without an explicit source resolve against the
	/// BindingContext set on the page, so nothing here works until that context is assigned.
	/// </summary>
	private void InitializeComponent()
	{
		SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
		NavigationPage.SetHasNavigationBar(this, false);

		var rootGrid = new Grid();

		var mainGrid = new Grid
		{
			RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Star }, new RowDefinition { Height = GridLength.Auto } },
			ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
		};
		mainGrid.Resources = new ResourceDictionary
		{
			{ "AttachmentFileToImageSourceConverter", new AttachmentFileToImageSourceConverter() }
		};
		AbsoluteLayout.SetLayoutBounds(mainGrid, new Rectangle(1, 1, 1, 1));
		AbsoluteLayout.SetLayoutFlags(mainGrid, AbsoluteLayoutFlags.All);
		mainGrid.SetValue(BackgroundColorProperty, FindStaticResource("BorderColor"));
		mainGrid.GestureRecognizers.Add(CreateSideMenuSwipe());

		var header = new ContentView { BackgroundColor = Color.White };
		header.SetValue(TemplatedView.ControlTemplateProperty, FindStaticResource("BeamHeader"));
		mainGrid.Children.Add(header, 0, 0);

		var scrollView = new ScrollView
		{
			Margin = new Thickness(10),
			VerticalOptions = LayoutOptions.FillAndExpand
		};

		var scrollGrid = new Grid
		{
			ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
			RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Star } },
			Margin = new Thickness(0)
		};
		scrollGrid.GestureRecognizers.Add(CreateSideMenuSwipe());

		var formGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto }
			},
			VerticalOptions = LayoutOptions.FillAndExpand,
			ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
			RowSpacing = 5
		};

		// Person tested
		var personStack = new StackLayout
		{
			VerticalOptions = LayoutOptions.StartAndExpand,
			Margin = new Thickness(0)
		};
		personStack.Children.Add(new Label { Text = "Person Tested", FontAttributes = FontAttributes.Bold });

		var pickerGrid = new Grid
		{
			RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } },
			Margin = new Thickness(0, 5, 0, 0),
			RowSpacing = 5,
			ColumnSpacing = 5,
			ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) } }
		};

		var personTypePicker = CreatePicker();
		personTypePicker.SetBinding(Picker.ItemsSourceProperty, new Binding("PersonTypeList", BindingMode.TwoWay));
		personTypePicker.ItemDisplayBinding = new Binding("ItemName");
		personTypePicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedPersonTested", BindingMode.TwoWay));
		pickerGrid.Children.Add(CreatePickerCell(personTypePicker, "IsPersonTypeListVisible"), 0, 0);

		var childPicker = CreatePicker();
		childPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("StudentList", source: AppSettings.Current));
		childPicker.ItemDisplayBinding = new Binding("ItemName");
		childPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedChild", BindingMode.TwoWay));
		pickerGrid.Children.Add(CreatePickerCell(childPicker, "IsChildListVisible"), 1, 0);

		personStack.Children.Add(pickerGrid);

		var personNameEntry = new NoUnderlineEntry
		{
			Placeholder = "Person Name",
			FontSize = Device.GetNamedSize(NamedSize.Small, typeof(NoUnderlineEntry)),
			TextColor = Color.Gray,
			IsEnabled = false
		};
		personNameEntry.SetBinding(Entry.TextProperty, new Binding("PersonTested"));
		personStack.Children.Add(new Frame
		{
			Padding = new Thickness(5, 0, 5, 0),
			CornerRadius = 5,
			Margin = new Thickness(0, 5, 0, 0),
			HeightRequest = 40,
			HasShadow = false,
			BorderColor = Color.Transparent,
			Content = personNameEntry
		});
		personStack.Children.Add(CreateErrorLabel("IsPersonTestedErrorMessageVisible"));
		formGrid.Children.Add(personStack, 0, 0);

		// Test result
		var resultStack = new StackLayout
		{
			VerticalOptions = LayoutOptions.StartAndExpand,
			Margin = new Thickness(0, 10, 0, 5)
		};
		resultStack.Children.Add(new Label { Text = "Test Result", FontAttributes = FontAttributes.Bold });

		var resultOptions = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		var positiveOption = CreateResultOption("Positive", "PositiveCheckedChangedCommand", "PositiveRadioButtonImage");
		resultOptions.Children.Add(positiveOption);
		var negativeOption = CreateResultOption("Negative", "NegativeCheckedChangedCommand", "NegativeRadioButtonImage");
		negativeOption.HorizontalOptions = LayoutOptions.CenterAndExpand;
		resultOptions.Children.Add(negativeOption);
		resultStack.Children.Add(resultOptions);
		formGrid.Children.Add(resultStack, 0, 1);

		// Test date
		var dateStack = new StackLayout
		{
			VerticalOptions = LayoutOptions.StartAndExpand,
			Margin = new Thickness(0, 0, 0, 15)
		};
		dateStack.Children.Add(new Label { Text = "Test Date", FontAttributes = FontAttributes.Bold });

		var dateRow = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Padding = new Thickness(0),
			Margin = new Thickness(0, 5, 0, 0)
		};
		var testDatePicker = new DatePicker
		{
			BackgroundColor = Color.White,
			VerticalOptions = LayoutOptions.StartAndExpand
		};
		testDatePicker.SetBinding(DatePicker.DateProperty, new Binding("TestDate"));
		testDatePicker.SetValue(StyleProperty, FindStaticResource("DatePickerFontStyle"));
		testDatePicker.SetBinding(DatePicker.MaximumDateProperty, new Binding("CurrentDate"));
		dateRow.Children.Add(new Frame
		{
			HasShadow = false,
			Padding = new Thickness(0),
			IsClippedToBounds = true,
			BorderColor = Color.Transparent,
			Content = testDatePicker
		});
		dateRow.Children.Add(new CachedImage
		{
			Source = ImageSource.FromFile("calendar_icon.png"),
			VerticalOptions = LayoutOptions.CenterAndExpand,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			Aspect = Aspect.AspectFit,
			WidthRequest = 30,
			HeightRequest = 30
		});
		dateStack.Children.Add(dateRow);
		formGrid.Children.Add(dateStack, 0, 2);

		// Test location
		var locationStack = new StackLayout
		{
			VerticalOptions = LayoutOptions.StartAndExpand,
			Margin = new Thickness(0, 0, 0, 25)
		};
		locationStack.Children.Add(new Label { Text = "Test Location", FontAttributes = FontAttributes.Bold, Margin = new Thickness(0, 0, 0, 5) });

		Frame locationFrame = null;
		if (Device.RuntimePlatform == Device.Android)
		{
			var androidLocationEntry = new NoUnderlineEntry
			{
				Placeholder = "Test Location",
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(NoUnderlineEntry))
			};
			androidLocationEntry.SetBinding(Entry.TextProperty, new Binding("TestLocation"));
			var textChangedBehavior = new EventToCommandBehavior();
			textChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "TextChanged");
			androidLocationEntry.Behaviors.Add(textChangedBehavior);
			locationFrame = CreateLocationFrame(new Thickness(5, 0, 5, 0), androidLocationEntry);
		}
		else if (Device.RuntimePlatform == Device.iOS)
		{
			var iosLocationEntry = new Entry
			{
				Placeholder = "Test Location",
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Entry))
			};
			iosLocationEntry.SetBinding(Entry.TextProperty, new Binding("TestLocation"));
			locationFrame = CreateLocationFrame(new Thickness(5), iosLocationEntry);
		}
		if (locationFrame != null)
		{
			locationStack.Children.Add(locationFrame);
		}
		locationStack.Children.Add(CreateErrorLabel("IsLocationErrorMessageVisible"));
		formGrid.Children.Add(locationStack, 0, 3);

		// Upload test result
		var uploadStack = new StackLayout
		{
			VerticalOptions = LayoutOptions.StartAndExpand,
			Margin = new Thickness(0, 0, 0, 10)
		};
		uploadStack.Children.Add(new Label { Text = "Upload Test Result", FontAttributes = FontAttributes.Bold });

		var selectFileButton = new Button
		{
			Text = "Select File",
			Margin = new Thickness(0, 5, 0, 0),
			TextColor = Color.White,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			CornerRadius = 5,
			Padding = new Thickness(10)
		};
		selectFileButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		selectFileButton.SetBinding(Button.CommandProperty, new Binding("SelectFileCommand"));
		uploadStack.Children.Add(selectFileButton);
		uploadStack.Children.Add(CreateErrorLabel("IsTestResultErrorMessageVisible"));

		var attachmentsView = new CollectionView
		{
			HorizontalOptions = LayoutOptions.StartAndExpand,
			SelectionMode = SelectionMode.None,
			VerticalOptions = LayoutOptions.FillAndExpand,
			Margin = new Thickness(0, 5, 0, 0),
			ItemTemplate = CreateAttachmentItemTemplate()
		};
		attachmentsView.SetValue(BackgroundColorProperty, FindStaticResource("BorderColor"));
		attachmentsView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("AttachmentFiles", BindingMode.TwoWay));
		attachmentsView.SetBinding(HeightRequestProperty, new Binding("AttachmentListViewHeight"));
		uploadStack.Children.Add(attachmentsView);
		formGrid.Children.Add(uploadStack, 0, 4);

		scrollGrid.Children.Add(formGrid);
		scrollView.Content = scrollGrid;
		mainGrid.Children.Add(scrollView, 0, 1);

		// Footer buttons
		var buttonStack = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			Spacing = 0,
			Margin = new Thickness(10, 0, 10, 10),
			VerticalOptions = LayoutOptions.EndAndExpand
		};
		Grid.SetRow(buttonStack, 2);

		var cancelButton = CreateFooterButton("Cancel", "BackClickCommand");
		cancelButton.SetBinding(Button.CommandParameterProperty, new Binding("BindingContext.IsPopUpPage", source: this));
		buttonStack.Children.Add(cancelButton);
		buttonStack.Children.Add(CreateFooterButton("Save", "SaveClickedCommand"));
		mainGrid.Children.Add(buttonStack);

		rootGrid.Children.Add(mainGrid);
		Content = rootGrid;
	}

	/// <summary>
	/// Called once for each grid that takes the swipe, so every grid gets its own recognizer
	/// instance.
	/// </summary>
	private SwipeGestureRecognizer CreateSideMenuSwipe()
	{
		var swipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
		// Binds through the page itself so the swipe still reaches the page's context when the
		// gesture sits on an inner grid.
		swipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
		return swipe;
	}

	/// <summary>
	/// Gives both pickers the same look; callers bind the items, display text and selection after
	/// creating it.
	/// </summary>
	private static Picker CreatePicker()
	{
		var picker = new Picker
		{
			Title = "Select",
			BackgroundColor = Color.White,
			TextColor = Color.Gray,
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		picker.SetValue(StyleProperty, FindStaticResource("PickerFontStyle"));
		return picker;
	}

	/// <summary>
	/// The picker and the arrow image share one grid cell, and the image is added second, so the
	/// arrow draws over the picker's right edge.
	/// </summary>
	private static Grid CreatePickerCell(Picker picker, string visibilityPath)
	{
		var cell = new Grid
		{
			HeightRequest = 40,
			Margin = new Thickness(0),
			BackgroundColor = Color.White,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		// Each picker cell is shown or hidden as a whole, dropdown arrow included, so only one of
		// the two pickers needs to appear at a time.
		cell.SetBinding(IsVisibleProperty, new Binding(visibilityPath));
		cell.Children.Add(picker);
		cell.Children.Add(new Image
		{
			Source = ImageSource.FromFile("dropdown_gray_picker"),
			HorizontalOptions = LayoutOptions.End,
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 20,
			HeightRequest = 20,
			Margin = new Thickness(0, 0, 10, 0)
		});
		return cell;
	}

	/// <summary>
	/// Builds one radio-style row whose image source is a view-model property, so the checked or
	/// unchecked look comes entirely from the view model.
	/// </summary>
	private static StackLayout CreateResultOption(string text, string commandPath, string imagePath)
	{
		var option = new StackLayout { Orientation = StackOrientation.Horizontal };
		var optionTap = new TapGestureRecognizer();
		// The same command is bound on the row and on the image, so a tap on either part toggles
		// the result.
		optionTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
		option.GestureRecognizers.Add(optionTap);

		// Scale shrinks only the rendered image; the layout still reserves its full measured size.
		var radioImage = new CachedImage { Scale = 0.4 };
		radioImage.SetBinding(CachedImage.SourceProperty, new Binding(imagePath));
		var imageTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
		imageTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
		radioImage.GestureRecognizers.Add(imageTap);
		option.Children.Add(radioImage);

		option.Children.Add(new Label
		{
			Text = text,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			VerticalTextAlignment = TextAlignment.Center
		});
		return option;
	}

	/// <summary>
	/// Both platforms get the same 40-high borderless frame; only the padding differs, 5 on all
	/// sides on iOS and horizontal only on Android.
	/// </summary>
	private static Frame CreateLocationFrame(Thickness padding, View entry)
	{
		return new Frame
		{
			Padding = padding,
			CornerRadius = 5,
			Margin = new Thickness(0),
			HeightRequest = 40,
			HasShadow = false,
			BorderColor = Color.Transparent,
			Content = entry
		};
	}

	private static Label CreateErrorLabel(string visibilityPath)
	{
		var label = new Label
		{
			HorizontalOptions = LayoutOptions.StartAndExpand,
			FontSize = 10,
			Margin = new Thickness(0, 0, 0, 10),
			TextColor = Color.Red
		};
		// Every error label shares one message text and differs only in which flag shows it.
		label.SetBinding(Label.TextProperty, new Binding("MandatoryFieldErrorMessage"));
		label.SetBinding(IsVisibleProperty, new Binding(visibilityPath));
		return label;
	}

	/// <summary>
	/// Footer buttons take their theme color from app settings and their command from the page's
	/// binding context; Cancel also has its command parameter bound by the caller.
	/// </summary>
	private static Button CreateFooterButton(string text, string commandPath)
	{
		var button = new Button
		{
			Text = text,
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			TextColor = Color.White,
			CornerRadius = 5,
			Margin = new Thickness(5),
			Padding = new Thickness(10),
			VerticalOptions = LayoutOptions.StartAndExpand,
			WidthRequest = 80
		};
		button.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		button.SetBinding(Button.CommandProperty, new Binding(commandPath));
		return button;
	}

	private static object FindStaticResource(string key)
	{
		// Returns null when the app or the key is missing, so callers end up setting a null style
		// or color instead of throwing.
		return Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) ? value : null;
	}
}
