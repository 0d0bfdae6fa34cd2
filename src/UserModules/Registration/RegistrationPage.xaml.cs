/*
 * Builds, in code, the row template for a per-student registration list. Each row has a header
 * with the student name and an arrow, and a details frame below it. The details hold class, grade,
 * fees, a transportation deposit choice, a picture upload, a re-registration choice, a Pay Now
 * button and a receipt link. Styles are looked up first in the page's resources and then in the
 * application's. Row values bind to the row item, while commands bind through the BindingContext
 * of the page or of existingListview. Every command receives the row item as its parameter.
 */
using FFImageLoading.Forms;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Registration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.Registration;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RegistrationPage : ContentPageBase<RegistrationForm>
{
    /// <summary>
    /// Page resources win over application resources when both hold the key. A key found in neither
    /// gives null, and callers cast with `as`, so a missing style or converter leaves the control
    /// unstyled rather than throwing.
    /// </summary>
    private object FindStaticResource(string key)
    {
        // Resources is checked for null because a page may carry no resource dictionary of its
        // own.
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }

    /// <summary>
    /// Builds a tap recognizer whose command is read through commandPath on the given source. Its
    /// parameter is the tapped element's own binding context, which in a list cell is the row item.
    /// </summary>
    private static TapGestureRecognizer CreateTapGesture(object source, string commandPath)
    {
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: source));
        // The "." binding has no source, so it resolves against the binding context the recognizer
        // inherits from its view, that is, the current row item.
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        return tap;
    }

    /// <summary>
    /// Builds a single label with three spans: a bold caption, a fixed ": " separator, and a value
    /// bound to valuePath in the style named by valueStyleKey. For example, ("Class ", "ClassName",
    /// ...) with ClassName "5A" reads "Class : 5A", since the caption already ends in a space.
    /// </summary>
    private Label CreateCaptionLabel(string caption, string valuePath, string valueStyleKey)
    {
        var label = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            HorizontalTextAlignment = TextAlignment.Start
        };
        var formatted = new FormattedString();
        formatted.Spans.Add(new Span { Text = caption, Style = FindStaticResource("OnlinePaymentBoldLabels") as Style });
        formatted.Spans.Add(new Span { Text = ": " });
        // A style key that is not found yields a null Style here, and the span keeps default text
        // styling.
        var valueSpan = new Span { Style = FindStaticResource(valueStyleKey) as Style };
        valueSpan.SetBinding(Span.TextProperty, valuePath);
        formatted.Spans.Add(valueSpan);
        label.FormattedText = formatted;
        return label;
    }

    /// <summary>
    /// The check box is input transparent, so it never handles touches itself. Taps fall through to
    /// the container that holds it, and that container's tap command changes the state, which the
    /// box then shows through its IsChecked binding.
    /// </summary>
    private CheckBox CreateFeeCheckBox(string disabledPath, string checkedPath)
    {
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
        // The box is enabled exactly when the disabled flag is false, because
        // ReverseBoolValueConverter turns the flag around.
        checkBox.SetBinding(CheckBox.IsEnabledProperty, new Binding(disabledPath, converter: new ReverseBoolValueConverter()));
        checkBox.SetBinding(CheckBox.IsCheckedProperty, checkedPath);
        // Colour follows the app-wide theme colour from AppSettings.Current rather than anything
        // on the row item.
        checkBox.SetBinding(CheckBox.ColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        return checkBox;
    }

    /// <summary>
    /// Each call builds a fresh control tree, so every cell gets its own controls and bindings.
    /// Nothing here is shared between rows apart from the resources that are looked up. The root
    /// stacks the header frame above the details frame.
    /// </summary>
    private ViewCell LoadRegistrationItemTemplate()
    {
        // Collapsed header with the student name and the expand arrow
        var headerFrame = new Frame
        {
            CornerRadius = 5,
            HasShadow = false,
            Padding = new Thickness(6),
            IsClippedToBounds = true
        };
        headerFrame.SetValue(Frame.BorderColorProperty, FindStaticResource("BorderColor"));
        // The header appears only when the row item's PickUpDataAvailable is true.
        headerFrame.SetBinding(VisualElement.IsVisibleProperty, "PickUpDataAvailable");
        // Three places in the header are wired to the same expand/collapse command through the
        // page's BindingContext: the frame, the arrow container and the arrow image. Each passes
        // the row item, so the command can toggle that item's details.
        headerFrame.GestureRecognizers.Add(CreateTapGesture(this, "BindingContext.ExpandCollapseClickCommand"));

        var headerContent = new StackLayout
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(5)
        };
        var headerRow = new StackLayout { Orientation = StackOrientation.Horizontal };

        var studentNameLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = FindStaticResource("OnlinePaymentBoldLabels") as Style
        };
        studentNameLabel.SetBinding(Label.TextProperty, "StudentName");
        headerRow.Children.Add(studentNameLabel);

        var arrowContainer = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
        arrowContainer.GestureRecognizers.Add(CreateTapGesture(this, "BindingContext.ExpandCollapseClickCommand"));

        var arrowImage = new CachedImage
        {
            Margin = new Thickness(10, 0, 0, 0),
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Scale = 0.8,
            IsVisible = true
        };
        // The arrow picture comes from the row item, so the item chooses which arrow to show when
        // it is expanded or collapsed.
        arrowImage.SetBinding(CachedImage.SourceProperty, "ArrowImageSource");
        arrowImage.GestureRecognizers.Add(CreateTapGesture(this, "BindingContext.ExpandCollapseClickCommand"));
        arrowContainer.Children.Add(arrowImage);
        headerRow.Children.Add(arrowContainer);

        headerContent.Children.Add(headerRow);
        headerFrame.Content = headerContent;

        // Expanded details
        var detailsFrame = new Frame
        {
            CornerRadius = 5,
            HasShadow = false,
            Padding = new Thickness(6)
        };
        detailsFrame.SetValue(Frame.BorderColorProperty, FindStaticResource("BorderColor"));
        // Expanding or collapsing a row works only through the item's DetailsVisibility. The
        // header stays in place and this frame is shown or hidden.
        detailsFrame.SetBinding(VisualElement.IsVisibleProperty, "DetailsVisibility");

        var details = new StackLayout
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(5)
        };

        details.Children.Add(CreateCaptionLabel("Class ", "ClassName", "DescriptionLabelStyle"));
        details.Children.Add(CreateCaptionLabel("Grade ", "GradeName", "DescriptionLabelStyle"));

        var registrationFeesLabel = CreateCaptionLabel("Registration Fees ", "CurrentYearFeesAmount", "TitleLabelStyle");
        // This visibility is bound to existingListview's BindingContext, not to the row item. It
        // therefore shows or hides the fees line in every row at once.
        registrationFeesLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ShowRegistrationFees", source: existingListview));
        details.Children.Add(registrationFeesLabel);

        // Transportation deposit
        var transportationRow = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(0)
        };
        // The transportation row has three visibility switches: ShowTransportationDeposit for the
        // whole row, TransportationFeeCheckBoxVisible for the check box, and the message converter
        // for the text.
        transportationRow.SetBinding(VisualElement.IsVisibleProperty, "ShowTransportationDeposit");

        // The negative top and bottom margins of -10 pull the check box into the line height of
        // the label next to it.
        var transportationCheckBoxContainer = new StackLayout { Margin = new Thickness(0, -10, 5, -10) };
        transportationCheckBoxContainer.SetBinding(VisualElement.IsVisibleProperty, "TransportationFeeCheckBoxVisible");
        // Taps on the container, not on the input-transparent box, run
        // CurrentYearCheckboxClickCommand with the row item.
        var transportationTap = CreateTapGesture(existingListview, "BindingContext.CurrentYearCheckboxClickCommand");
        transportationTap.NumberOfTapsRequired = 1;
        transportationCheckBoxContainer.GestureRecognizers.Add(transportationTap);

        var transportationCheckBox = CreateFeeCheckBox("TransportationFeeCheckBoxDisabled", "TransportationFeeCheckBoxChecked");
        transportationCheckBox.SetBinding(VisualElement.IsVisibleProperty, "TransportationFeeCheckBoxVisible");
        transportationCheckBoxContainer.Children.Add(transportationCheckBox);
        transportationRow.Children.Add(transportationCheckBoxContainer);

        var transportationLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0)
        };
        // The label's visibility is derived from the message text through the VisiblityConverter
        // resource, so no separate flag is needed.
        transportationLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("TransportationFeeMessage", converter: FindStaticResource("VisiblityConverter") as IValueConverter));
        var transportationText = new FormattedString();
        var transportationMessageSpan = new Span { Style = FindStaticResource("OnlinePaymentBoldLabels") as Style };
        transportationMessageSpan.SetBinding(Span.TextProperty, "TransportationFeeMessage");
        transportationText.Spans.Add(transportationMessageSpan);
        // The separator here is " : ", with a leading space, unlike the ": " added by
        // CreateCaptionLabel, because the bound message carries no trailing space.
        transportationText.Spans.Add(new Span { Text = " : " });
        var transportationFeesSpan = new Span { Style = FindStaticResource("TitleLabelStyle") as Style };
        transportationFeesSpan.SetBinding(Span.TextProperty, "TransportationFeesFormatted");
        transportationText.Spans.Add(transportationFeesSpan);
        transportationLabel.FormattedText = transportationText;
        transportationRow.Children.Add(transportationLabel);
        details.Children.Add(transportationRow);

        // Student picture upload
        var uploadContainer = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Margin = new Thickness(0, 0, 0, 0)
        };
        // The whole upload block, including its frame, is shown or hidden by the row item's
        // UploadStudentPictureButtonVisible.
        uploadContainer.SetBinding(VisualElement.IsVisibleProperty, "UploadStudentPictureButtonVisible");

        var uploadFrame = new Frame
        {
            HasShadow = false,
            Padding = new Thickness(7),
            BackgroundColor = Color.White,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            BorderColor = Color.FromHex("#E8E8E8")
        };

        var uploadButton = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            IsClippedToBounds = true,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        // The tap is on the horizontal stack, so touching either the icon or the text runs
        // UpdatePhotoClickCommand for this row.
        uploadButton.GestureRecognizers.Add(CreateTapGesture(existingListview, "BindingContext.UpdatePhotoClickCommand"));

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
        uploadButton.Children.Add(attachmentImage);

        var uploadLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Margin = new Thickness(10, 0, 0, 0),
            Style = FindStaticResource("DescriptionLabelStyle") as Style
        };
        // The button caption is bound to the row item, so the item can change the wording.
        uploadLabel.SetBinding(Label.TextProperty, "UploadStudentPictureButtonText");
        uploadButton.Children.Add(uploadLabel);

        uploadFrame.Content = uploadButton;
        uploadContainer.Children.Add(uploadFrame);
        details.Children.Add(uploadContainer);

        // Re-registration
        var reRegistrationLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Margin = new Thickness(0),
            Style = FindStaticResource("DescriptionLabelStyle") as Style
        };
        reRegistrationLabel.SetBinding(Label.TextProperty, "ReRegistrationMessage");
        // As with the transportation message, the label appears only according to what the
        // converter makes of ReRegistrationMessage.
        reRegistrationLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ReRegistrationMessage", converter: FindStaticResource("VisiblityConverter") as IValueConverter));
        details.Children.Add(reRegistrationLabel);

        var reRegistrationRow = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(0, -10, 0, -10)
        };
        reRegistrationRow.SetBinding(VisualElement.IsVisibleProperty, "ReRegistrationCheckBoxVisible");

        var reRegistrationCheckBoxContainer = new StackLayout();
        var reRegistrationTap = CreateTapGesture(existingListview, "BindingContext.CurrentYearReregCheckboxClickCommand");
        reRegistrationTap.NumberOfTapsRequired = 1;
        reRegistrationCheckBoxContainer.GestureRecognizers.Add(reRegistrationTap);
        // The re-registration box follows the same pattern as the transportation box. The
        // container's tap runs CurrentYearReregCheckboxClickCommand, and the box only reflects
        // ReRegistrationCheckBoxChecked and ReRegistrationCheckBoxDisabled.
        reRegistrationCheckBoxContainer.Children.Add(CreateFeeCheckBox("ReRegistrationCheckBoxDisabled", "ReRegistrationCheckBoxChecked"));
        reRegistrationRow.Children.Add(reRegistrationCheckBoxContainer);
        details.Children.Add(reRegistrationRow);

        // Payment
        var paymentRow = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(0)
        };
        paymentRow.SetBinding(VisualElement.IsVisibleProperty, "PaymentButtonVisible");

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
            HeightRequest = 40
        };
        // Background and border both follow the app theme colour, so the button matches the check
        // boxes.
        payNowButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        payNowButton.SetBinding(Button.BorderColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        // The command is found through existingListview's BindingContext, and the parameter is the
        // row item, so one command serves every row.
        payNowButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.PayNowCommandCurrentYear", source: existingListview));
        payNowButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        payNowButton.SetBinding(VisualElement.IsEnabledProperty, "PaymentButtonDisabled");

        var commonStates = new VisualStateGroup { Name = "CommonStates1" };
        var normalState = new VisualState { Name = "Normal1" };
        normalState.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
        commonStates.States.Add(normalState);
        var disabledState = new VisualState { Name = "Disabled1" };
        disabledState.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.FromHex("#E8E8E8") });
        commonStates.States.Add(disabledState);
        VisualStateManager.GetVisualStateGroups(payNowButton).Add(commonStates);

        paymentRow.Children.Add(payNowButton);
        details.Children.Add(paymentRow);

        // Receipt link
        var receiptLabel = new Label
        {
            Text = "View Receipt",
            TextColor = Color.Blue,
            TextDecorations = TextDecorations.Underline,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = FindStaticResource("DescriptionLabelStyle") as Style,
            HorizontalTextAlignment = TextAlignment.Start
        };
        // The receipt link appears only when the row item sets ReceiptLinkVisible, and a single
        // tap runs ViewReceiptClickCommand with that item.
        receiptLabel.SetBinding(VisualElement.IsVisibleProperty, "ReceiptLinkVisible");
        var receiptTap = CreateTapGesture(existingListview, "BindingContext.ViewReceiptClickCommand");
        receiptTap.NumberOfTapsRequired = 1;
        receiptLabel.GestureRecognizers.Add(receiptTap);
        details.Children.Add(receiptLabel);

        detailsFrame.Content = details;

        var root = new StackLayout();
        root.Children.Add(headerFrame);
        root.Children.Add(detailsFrame);

        // The header and details are returned as the view of a new ViewCell, ready to be used as a
        // list item template.
        return new ViewCell { View = root };
    }
}
