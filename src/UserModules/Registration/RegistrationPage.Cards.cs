/*
 * Supplies the registration page's code-behind. The constructor gives the two list views their
 * cell templates. When a form is bound, every command property the cells use is filled with a
 * Command that forwards the tapped item to a page handler. The new-registration cell is built in
 * code: each control binds to properties of its row item. Taps reach the commands by binding
 * "BindingContext.<name>" on the page or on newListview, with the row item as the command
 * parameter. Styles and converters are found by key, first in the page's resources and then in the
 * application's.
 */
using System;
using System.Reactive.Linq;
using FFImageLoading.Forms;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Forms.UserModules.Registration;
using Xamarin.Forms;
using CheckBox = Xamarin.Forms.CheckBox;

namespace pelriTia.MobileApp.Views.UserModules.Registration;

public partial class RegistrationPage
{
    /// <summary>The page's Form, which the router gives it.</summary>
    public RegistrationForm RegistrationPageViewModel => ViewModel;

    public RegistrationPage()
    {
        // The XAML must be loaded first, because it creates existingListview and newListview;
        // before this call both fields are null.
        InitializeComponent();
        // DataTemplate calls the factory each time the list needs a new cell, so every row gets
        // its own set of controls.
        existingListview.ItemTemplate = new DataTemplate(LoadRegistrationItemTemplate);
        newListview.ItemTemplate = new DataTemplate(CreateNewListItemCell);
    }

    /// <summary>
    /// Runs with the bound form and replaces each command property on it with a new Command. The
    /// cell bindings read these properties by path through a BindingContext, so they can resolve
    /// only once this has run.
    /// </summary>
    protected override void ViewModelBound(RegistrationForm viewModel)
    {

        // Awaiting the router's Execute() observables depends on the awaiter from
        // System.Reactive.Linq; without that using, these awaits do not compile.
        RegistrationPageViewModel.RefreshRegistrationCommand = new Command(async () =>
        {

            try
            {
                // The page is rebuilt on the router with a new form, which loads the registration
                // afresh, in place of this one.
                var hostScreen = RegistrationPageViewModel.HostScreen;
                // Going back first and then navigating keeps the navigation stack the same depth
                // instead of stacking a second registration page.
                await hostScreen.Router.NavigateBack.Execute();
                await hostScreen.Router.Navigate.Execute(new RegistrationForm(hostScreen));

            }
            catch (Exception exception)
            {
                // Errors are shown as an alert; the page is not replaced on failure.
                await HelperMethods.DisplayException(exception, RegistrationPageViewModel.PageTitle);
            }
        });

        // Commands built from an Action<object> receive the tapped control's CommandParameter,
        // which the cell template binds to the row item.
        RegistrationPageViewModel.SendMessageClickCommand = new Command((object item) =>
            SendMessageClick(item));

        RegistrationPageViewModel.ViewReceiptClickCommand = new Command((object item) =>
            ViewReceiptClick(item));

        // This overload takes no parameter, so PayNowClick runs with its default arguments and no
        // item.
        RegistrationPageViewModel.PayNowCommand = new Command(() =>
            PayNowClick());

        // The next-year pay button passes false and the row item. The this-year command further
        // down passes only the item, so the two lists reach PayNowClick with different first
        // arguments.
        RegistrationPageViewModel.PayNowCommandNextYear = new Command((object item) =>
            PayNowClick(false, item));

        RegistrationPageViewModel.NextYearShowListClickCommand = new Command(() =>
            NextYearShowListClick());

        RegistrationPageViewModel.NewShowListClickCommand = new Command(() =>
            NewShowListClick());

        RegistrationPageViewModel.NewExpandCollapseClickCommand = new Command((object item) =>
            ExpandCollapseButtonClick(item));

        // Same handler as the new-list expand command, but with false as the second argument.
        RegistrationPageViewModel.NextYearExpandCollapseClickCommand = new Command((object item) =>
            ExpandCollapseButtonClick(item, false));

        RegistrationPageViewModel.UpdatePhotoClickCommand = new Command((object item) =>
            UpdatePhotoClick(item));

        RegistrationPageViewModel.NextYearYesNoButtonClickCommand = new Command((object item) =>
            YesNoButtonClick(item));

        // The re-registration variants of the yes/no and checkbox commands differ from the plain
        // ones only in passing IsReregistration: true.
        RegistrationPageViewModel.NextYearReregYesNoButtonClickCommand = new Command((object item) =>
            YesNoButtonClick(item, IsReregistration: true));

        RegistrationPageViewModel.NextYearCheckboxClickCommand = new Command((object item) =>
            CheckboxClick(item));

        RegistrationPageViewModel.NextYearReregCheckboxClickCommand = new Command((object item) =>
            CheckboxClick(item, IsReregistration: true));

        RegistrationPageViewModel.NextYearReregRevokeConsentClickCommand = new Command(() =>
            RevokeConsentCheckboxClick());

        // The "Yes" and "No" commands both reach YesNoButtonClick with only the item, so the
        // handler receives no separate flag for which button was tapped.
        RegistrationPageViewModel.NewYesButtonClickCommand = new Command((object item) =>
            YesNoButtonClick(item));

        RegistrationPageViewModel.NewNoButtonClickCommand = new Command((object item) =>
            YesNoButtonClick(item));

        RegistrationPageViewModel.NewCheckboxClickCommand = new Command((object item) =>
            CheckboxClick(item));

        RegistrationPageViewModel.NewRevokeConsentClickCommand = new Command(() =>
            RevokeConsentCheckboxClick());

        RegistrationPageViewModel.SubscribeToAllegroEventsClickCommand = new Command((object item) =>
            SubscribeToAllegroEventsClick(item));

        // Command has no constructor that takes a Func<Task>, so this async lambda becomes an
        // async void action.
        RegistrationPageViewModel.SubscribeToAllegroEventsSignedConsentCommand = new Command(async() =>
            await SubscribeToAllegroEventsSignedConsentClick());

        // The cards' own commands (this year's list) go to the same handlers.
        RegistrationPageViewModel.ExpandCollapseClickCommand = new Command((object item) =>
            ExpandCollapseButtonClick(item));
        // The this-year checkbox commands mirror the next-year ones: the plain call for the first,
        // IsReregistration: true for the re-registration box.
        RegistrationPageViewModel.CurrentYearCheckboxClickCommand = new Command((object item) =>
            CheckboxClick(item));
        RegistrationPageViewModel.CurrentYearReregCheckboxClickCommand = new Command((object item) =>
            CheckboxClick(item, IsReregistration: true));
        RegistrationPageViewModel.PayNowCommandCurrentYear = new Command((object item) =>
            PayNowClick(item: item));
    }

    #region Events
    /// <summary>
    /// Returning true marks the back press as handled, so the hardware back button does not pop the
    /// page. Both branches return true, whether or not the form is busy.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        if (RegistrationPageViewModel.IsBusy)
            return true;
        return true;
    }
    #endregion Events

    #region Templates
    /// <summary>
    /// Builds one row of the new-registration list: a header frame with the student name and an
    /// expand arrow, then a details frame. Each control binds to a property of the row item,
    /// because the cell inherits the item as its BindingContext.
    /// </summary>
    private ViewCell CreateNewListItemCell()
    {
        // The casts throw if a resource exists but has a different type; GetResource throws if no
        // dictionary has the key.
        var boldLabelStyle = (Style)GetResource("OnlinePaymentBoldLabels");
        var descriptionLabelStyle = (Style)GetResource("DescriptionLabelStyle");
        var titleLabelStyle = (Style)GetResource("TitleLabelStyle");
        var visibilityConverter = (IValueConverter)GetResource("VisiblityConverter");

        // Header: student name with expand/collapse arrow
        var headerFrame = new Frame
        {
            CornerRadius = 5,
            HasShadow = false,
            Padding = new Thickness(6),
            IsClippedToBounds = true
        };
        headerFrame.SetValue(Frame.BorderColorProperty, GetResource("BorderColor"));
        // The whole header, including its tap targets, is hidden when the item's
        // PickUpDataAvailable is false.
        headerFrame.SetBinding(VisualElement.IsVisibleProperty, "PickUpDataAvailable");
        // The header taps resolve the command against the page (this) rather than newListview. The
        // frame, the arrow image and the arrow layout each carry their own recognizer for the same
        // command.
        headerFrame.GestureRecognizers.Add(CreateItemTap("BindingContext.NewExpandCollapseClickCommand", this));

        var studentNameLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = boldLabelStyle
        };
        studentNameLabel.SetBinding(Label.TextProperty, "StudentName");

        var arrowImage = new CachedImage
        {
            Margin = new Thickness(10, 0, 0, 0),
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Scale = 0.8,
            IsVisible = true
        };
        // The arrow picture comes from the item, so the item decides whether it shows the
        // collapsed or the expanded state.
        arrowImage.SetBinding(CachedImage.SourceProperty, "ArrowImageSource");
        arrowImage.GestureRecognizers.Add(CreateItemTap("BindingContext.NewExpandCollapseClickCommand", this));

        var arrowLayout = new StackLayout
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Children = { arrowImage }
        };
        arrowLayout.GestureRecognizers.Add(CreateItemTap("BindingContext.NewExpandCollapseClickCommand", this));

        var headerRow = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Children = { studentNameLabel, arrowLayout }
        };

        headerFrame.Content = new StackLayout
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(5),
            Children = { headerRow }
        };

        // Details
        var classLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            HorizontalTextAlignment = TextAlignment.Start,
            FormattedText = CreateCaptionValueText("Class ", ": ", "ClassName", boldLabelStyle, descriptionLabelStyle)
        };

        var nextGradeLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            HorizontalTextAlignment = TextAlignment.Start,
            Margin = new Thickness(0, 5, 0, 0),
            FormattedText = CreateCaptionValueText("Next Grade ", ": ", "NextGradeName", boldLabelStyle, descriptionLabelStyle)
        };

        var registrationFeesLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            HorizontalTextAlignment = TextAlignment.Start,
            Margin = new Thickness(0, 5, 0, 0),
            FormattedText = CreateCaptionValueText("Registration Fees ", ": ", "FeesAmount", boldLabelStyle, titleLabelStyle)
        };
        // Unlike most bindings in the cell, this flag is read from the list view's BindingContext.
        // It therefore shows or hides the fee line in every row at once, not per item.
        registrationFeesLabel.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("BindingContext.ShowRegistrationFees", source: newListview));

        // Transportation deposit
        var transportationCheckBox = CreateItemCheckBox("TransportationFeeCheckBoxDisabled", "TransportationFeeCheckBoxChecked");
        transportationCheckBox.SetBinding(VisualElement.IsVisibleProperty, "TransportationFeeCheckBoxVisible");

        var transportationCheckBoxLayout = new StackLayout
        {
            Margin = new Thickness(0, 5, 5, 0),
            Children = { transportationCheckBox }
        };
        // Both the box and its layout use TransportationFeeCheckBoxVisible. The whole row also
        // depends on ShowTransportationDeposit, so the box shows only when both are true.
        transportationCheckBoxLayout.SetBinding(VisualElement.IsVisibleProperty, "TransportationFeeCheckBoxVisible");
        transportationCheckBoxLayout.GestureRecognizers.Add(CreateItemTap("BindingContext.NextYearCheckboxClickCommand", newListview));

        var transportationMessageSpan = new Span { Style = boldLabelStyle };
        transportationMessageSpan.SetBinding(Span.TextProperty, "TransportationFeeMessage");

        var transportationFeeLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 5, 0, 0),
            FormattedText = new FormattedString
            {
                Spans =
                {
                    transportationMessageSpan,
                    new Span { Text = " : " },
                    CreateBoundSpan("TransportationFeesFormatted", titleLabelStyle)
                }
            }
        };
        // Whether the fee line shows comes from the message value passed through the
        // VisiblityConverter resource, not from a bool on the item.
        transportationFeeLabel.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("TransportationFeeMessage", converter: visibilityConverter));

        var transportationLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(0),
            Children = { transportationCheckBoxLayout, transportationFeeLabel }
        };
        transportationLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowTransportationDeposit");

        // Student picture upload
        var attachmentImage = new CachedImage
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            WidthRequest = 12,
            HeightRequest = 12,
            Aspect = Aspect.AspectFit,
            DownsampleToViewSize = true,
            Source = ImageSource.FromFile("attachment_icon.png")
        };

        var uploadPictureLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Margin = new Thickness(10, 0, 0, 0),
            Style = descriptionLabelStyle
        };
        uploadPictureLabel.SetBinding(Label.TextProperty, "UploadStudentPictureButtonText");

        var uploadPictureButtonLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            IsClippedToBounds = true,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Children = { attachmentImage, uploadPictureLabel }
        };
        // The whole icon-and-text layout is the tap target; it sends UpdatePhotoClickCommand with
        // the row item.
        uploadPictureButtonLayout.GestureRecognizers.Add(CreateItemTap("BindingContext.UpdatePhotoClickCommand", newListview));

        var uploadPictureFrame = new Frame
        {
            HasShadow = false,
            Padding = new Thickness(7),
            BackgroundColor = Color.White,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            BorderColor = Color.FromHex("#E8E8E8"),
            Content = uploadPictureButtonLayout
        };

        var uploadPictureLayout = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Margin = new Thickness(0, 5, 0, 0),
            Children = { uploadPictureFrame }
        };
        uploadPictureLayout.SetBinding(VisualElement.IsVisibleProperty, "UploadStudentPictureButtonVisible");

        // Re-registration
        var reRegistrationMessageLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Margin = new Thickness(0, 5, 0, 0),
            Style = descriptionLabelStyle
        };
        reRegistrationMessageLabel.SetBinding(Label.TextProperty, "ReRegistrationMessage");
        // Same pattern as the transportation message: the text and its visibility both come from
        // ReRegistrationMessage.
        reRegistrationMessageLabel.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("ReRegistrationMessage", converter: visibilityConverter));

        var reRegistrationCheckBox = CreateItemCheckBox("ReRegistrationCheckBoxDisabled", "ReRegistrationCheckBoxChecked");

        var reRegistrationCheckBoxLayout = new StackLayout
        {
            Children = { reRegistrationCheckBox }
        };
        // As with the transportation box, the checkbox ignores taps. The tap goes to
        // NextYearReregCheckboxClickCommand, which calls CheckboxClick with IsReregistration:
        // true.
        reRegistrationCheckBoxLayout.GestureRecognizers.Add(CreateItemTap("BindingContext.NextYearReregCheckboxClickCommand", newListview));

        var reRegistrationLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(0, 5, 0, 0),
            Children = { reRegistrationCheckBoxLayout }
        };
        reRegistrationLayout.SetBinding(VisualElement.IsVisibleProperty, "ReRegistrationCheckBoxVisible");

        // Payment
        var payNowButton = new Button
        {
            Text = "Pay Now",
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button)),
            FontAttributes = FontAttributes.Bold,
            TextColor = Color.White,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            CornerRadius = 6,
            Padding = new Thickness(5),
            Margin = new Thickness(0, 5, 0, 0),
            HeightRequest = 40
        };
        // The colours are bound to the shared AppSettings.Current object, not to the item, so
        // every row follows the app's theme colour.
        payNowButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        payNowButton.SetBinding(Button.BorderColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        payNowButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.PayNowCommandNextYear", source: newListview));
        // The path "." binds the parameter to the row item itself, so PayNowCommandNextYear
        // receives the registration being paid.
        payNowButton.SetBinding(Button.CommandParameterProperty, ".");
        payNowButton.SetBinding(VisualElement.IsEnabledProperty, "PaymentButtonDisabled");

        // Defines text colours per state: white in Normal2 and light grey in Disabled2. The group
        // and state names are custom, so any switch between them goes by these names.
        var payNowStates = new VisualStateGroup { Name = "CommonStates2" };
        var normalState = new VisualState { Name = "Normal2" };
        normalState.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
        payNowStates.States.Add(normalState);
        var disabledState = new VisualState { Name = "Disabled2" };
        disabledState.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.FromHex("#E8E8E8") });
        payNowStates.States.Add(disabledState);
        VisualStateManager.GetVisualStateGroups(payNowButton).Add(payNowStates);

        var paymentLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(0),
            Children = { payNowButton }
        };
        paymentLayout.SetBinding(VisualElement.IsVisibleProperty, "PaymentButtonVisible");

        var viewReceiptLabel = new Label
        {
            Text = "View Receipt",
            TextColor = Color.Blue,
            Margin = new Thickness(0, 5, 0, 0),
            TextDecorations = TextDecorations.Underline,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = descriptionLabelStyle,
            HorizontalTextAlignment = TextAlignment.Start
        };
        // The receipt link shows per item when ReceiptLinkVisible is true. A tap sends
        // ViewReceiptClickCommand with the item.
        viewReceiptLabel.SetBinding(VisualElement.IsVisibleProperty, "ReceiptLinkVisible");
        viewReceiptLabel.GestureRecognizers.Add(CreateItemTap("BindingContext.ViewReceiptClickCommand", newListview));

        // The order of Children sets the on-screen order: class, next grade, fees, transportation,
        // photo upload, re-registration message and box, pay button, receipt link.
        var detailsFrame = new Frame
        {
            CornerRadius = 5,
            HasShadow = false,
            Padding = new Thickness(6),
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(5),
                Children =
                {
                    classLabel,
                    nextGradeLabel,
                    registrationFeesLabel,
                    transportationLayout,
                    uploadPictureLayout,
                    reRegistrationMessageLabel,
                    reRegistrationLayout,
                    paymentLayout,
                    viewReceiptLabel
                }
            }
        };
        detailsFrame.SetValue(Frame.BorderColorProperty, GetResource("BorderColor"));
        // The item's DetailsVisibility shows or hides the whole details frame; the header frame
        // stays separate from it.
        detailsFrame.SetBinding(VisualElement.IsVisibleProperty, "DetailsVisibility");

        // The header and details are stacked in one ViewCell, so a collapsed row shows only its
        // header.
        return new ViewCell
        {
            View = new StackLayout
            {
                Children = { headerFrame, detailsFrame }
            }
        };
    }

    /// <summary>
    /// Looks in the page's own resources first, so a page-level style overrides an application one
    /// with the same key. If neither has the key, the application dictionary's indexer throws.
    /// </summary>
    private object GetResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        return Application.Current.Resources[key];
    }

    /// <summary>
    /// Returns a single-tap recognizer whose command is read from commandPath on the given source.
    /// Its parameter is bound to "." on the element's own BindingContext, which inside a cell is
    /// the row item.
    /// </summary>
    private static TapGestureRecognizer CreateItemTap(string commandPath, object source)
    {
        var tapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: source));
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        return tapGestureRecognizer;
    }

    private static CheckBox CreateItemCheckBox(string disabledPath, string checkedPath)
    {
        // InputTransparent makes taps pass through to the parent layout's recognizer, so the box
        // never toggles from a tap. Its checked state follows the item's checkedPath property.
        var checkBox = new CheckBox
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HeightRequest = 30,
            WidthRequest = 25,
            InputTransparent = true,
            // Named by the choice it shows, so that the phone tells the two boxes apart.
            AutomationId = checkedPath,
            Scale = 0.8,
            Margin = new Thickness(0, 0, 0, 0)
        };
        // IsEnabled is bound to the item's disabled flag through ReverseBoolValueConverter rather
        // than directly.
        checkBox.SetBinding(CheckBox.IsEnabledProperty, new Binding(disabledPath, converter: new ReverseBoolValueConverter()));
        checkBox.SetBinding(CheckBox.IsCheckedProperty, checkedPath);
        checkBox.SetBinding(CheckBox.ColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        return checkBox;
    }

    /// <summary>
    /// The path is resolved against the span's inherited BindingContext, which in a cell is the row
    /// item.
    /// </summary>
    private static Span CreateBoundSpan(string path, Style style)
    {
        var span = new Span { Style = style };
        span.SetBinding(Span.TextProperty, path);
        return span;
    }

    /// <summary>
    /// Joins three spans: the styled caption, the unstyled separator and a value bound to
    /// valuePath. For example, "Class ", ": " and an item whose ClassName is "5B" display "Class :
    /// 5B".
    /// </summary>
    private static FormattedString CreateCaptionValueText(string caption, string separator, string valuePath,
        Style captionStyle, Style valueStyle)
    {
        return new FormattedString
        {
            Spans =
            {
                new Span { Text = caption, Style = captionStyle },
                new Span { Text = separator },
                CreateBoundSpan(valuePath, valueStyle)
            }
        };
    }
    #endregion Templates
}
