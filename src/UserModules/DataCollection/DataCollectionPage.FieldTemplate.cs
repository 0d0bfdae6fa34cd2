/*
 * Builds the data-collection form page and, in code, the view tree for one form field. The
 * constructor creates the view model, subscribes to its close event so the page pops itself off
 * the navigation stack, and sets it as the binding context before the XAML loads.
 * LoadFieldTemplate assembles every kind of input a field can use. It binds each one to the same
 * item properties (FieldValue, FieldTitle, IsRequired, AttachmentList). Each control's visibility
 * comes from the shared question-type converter, which is given the item's FieldTypeId and a
 * type-code string, so one control set covers every field type.
 */
using CommunityToolkit.Maui.Views;
using pelriTia.Common.Framework.Communication.Navigation;
using pelriTia.Common.Framework.Exceptions;
using pelriTia.Common.ViewModels.MobileApp.FormBuilder;
using pelriTia.MobileApp.Models;
using pelriTia.MobileApp.ViewModels.UserModules.DataCollection;
using pelriTia.MobileApp.ViewModels.UserModules.StudentFeedback;
using pelriTia.MobileApp.Views.Common;
using pelriTia.MobileApp.Views.UserModules.StudentFeedback;
using pelriTia.Portal.Common;
using pelriTia.Portal.Config;
using pelriTia.Portal.ViewModels.FormBuilder;
using pelriTia.Portal.ViewModels.UserModules.DataCollection;
using Java.Security.Spec;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Org.Apache.Http.Client;
using static pelriTia.Portal.Common.Emums;

namespace pelriTia.MobileApp.Views.UserModules.DataCollection;

public partial class DataCollectionPage : ContentPage
{
	/// <summary>
	/// The close handler is subscribed before the view model becomes the binding context, so a
	/// close raised during XAML loading or binding setup still reaches this page.
	/// </summary>
	public DataCollectionPage()
	{
        DataCollectionViewModel model = new DataCollectionViewModel();
        model.PopCloseEvent += Model_PopCloseEvent;
        BindingContext = model;
		InitializeComponent();
    }

    /// <summary>
    /// This is an async void event handler, so an exception from PopAsync is not returned to the
    /// view model that raised the event.
    /// </summary>
    private async void Model_PopCloseEvent(object sender, EventArgs e)
    {
        await this.Navigation.PopAsync();
    }

    /// <summary>
    /// Looks in the page's own resources first, then in the application's. If Application.Current
    /// is null or neither has the key, value keeps the default that the failed TryGetValue left,
    /// which is null. Callers cast the result directly, so a missing key yields a null style,
    /// converter or color rather than an error.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        Application.Current?.Resources.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// Every visibility binding reads FieldTypeId from the item's binding context and passes the
    /// type-code string as the converter parameter. A call with "3" and one with "7" share a
    /// converter but can give different visibility for the same item.
    /// </summary>
    private Binding FieldTypeBinding(IValueConverter converter, string fieldTypeId)
    {
        return new Binding("FieldTypeId", converter: converter, converterParameter: fieldTypeId);
    }

    private View LoadFieldTemplate()
    {
        // The converter is looked up once and reused for every visibility binding below, so each
        // call to this method yields one complete, independent view tree.
        var questionTypeConverter = (IValueConverter)FindResource("QuestionTypeConverter");

        var requiredLabel = new Label
        {
            Text = "*",
            TextColor = Colors.Red,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        // The red asterisk shows or hides straight from the item's IsRequired value, with no
        // converter.
        requiredLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRequired"));

        var titleLabel = new Label
        {
            TextType = TextType.Html,
            Style = (Style)FindResource("TitleLabelStyle"),
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Margin = new Thickness(5, 0, 0, 5)
        };
        // The label's TextType is Html, so FieldTitle is rendered as markup rather than shown as
        // literal text.
        titleLabel.SetBinding(Label.TextProperty, new Binding("FieldTitle"));

        var selectFileLabel = new Label
        {
            Text = "Select File",
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)FindResource("DescriptionLabelStyle"),
            Margin = new Thickness(30, 0, 0, 0),
            TextDecorations = TextDecorations.Underline
        };
        // The "6" code controls this label and the file attachment list further down, so the link
        // and its list appear together.
        selectFileLabel.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "6"));
        var selectFileTap = new TapGestureRecognizer();
        // The tap's binding context is the field item, so the command is taken from the page's own
        // BindingContext through source: this. The "." parameter passes the field item itself,
        // which lets one page-level command tell which field was tapped.
        selectFileTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddAttachmentClickCommand", source: this));
        selectFileTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        selectFileLabel.GestureRecognizers.Add(selectFileTap);

        var uploadImageLabel = new Label
        {
            Text = "Upload Image",
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)FindResource("DescriptionLabelStyle"),
            Margin = new Thickness(10, 0, 0, 0),
            TextDecorations = TextDecorations.Underline
        };
        // The "8" code controls this label and the image attachment list, the image counterpart of
        // the file pair above. Both labels call the same AddAttachmentClickCommand with the field
        // item as parameter.
        uploadImageLabel.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "8"));
        var uploadImageTap = new TapGestureRecognizer();
        uploadImageTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddAttachmentClickCommand", source: this));
        uploadImageTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        uploadImageLabel.GestureRecognizers.Add(uploadImageTap);

        var headerLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.StartAndExpand
        };
        headerLayout.Children.Add(requiredLabel);
        headerLayout.Children.Add(titleLabel);
        headerLayout.Children.Add(selectFileLabel);
        headerLayout.Children.Add(uploadImageLabel);

        var textEditor = new Editor
        {
            Placeholder = "Enter here",
            Style = (Style)FindResource("EditorFontStyle")
        };
        // Every value control below binds to the same FieldValue. Only the one whose type code
        // matches is visible, so each field shows a single input for its value.
        textEditor.SetBinding(Editor.TextProperty, new Binding("FieldValue"));
        textEditor.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "1"));

        // This read-only entry shows fixed text in front of the numeric entry and has no binding,
        // so its text never becomes part of FieldValue.
        var prefixEntry = new Entry
        {
            Text = "05",
            VerticalOptions = LayoutOptions.CenterAndExpand,
            IsReadOnly = true,
            Style = (Style)FindResource("EditorFontStyle")
        };

        var numberEntry = new Entry
        {
            Style = (Style)FindResource("EditorFontStyle"),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Keyboard = Keyboard.Numeric
        };
        numberEntry.SetBinding(Entry.TextProperty, new Binding("FieldValue"));

        var numberLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 5, 0, 0)
        };
        // Visibility is set on the whole row, so the fixed-text entry and the numeric entry appear
        // or hide together.
        numberLayout.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "2"));
        numberLayout.Children.Add(prefixEntry);
        numberLayout.Children.Add(numberEntry);

        var textEntry = new Entry
        {
            Style = (Style)FindResource("EditorFontStyle"),
            Margin = new Thickness(0, 5, 0, 0)
        };
        textEntry.SetBinding(Entry.TextProperty, new Binding("FieldValue"));
        textEntry.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "4"));

        var emailEntry = new Entry
        {
            Placeholder = "Email",
            Style = (Style)FindResource("EditorFontStyle"),
            Margin = new Thickness(0, 5, 0, 0)
        };
        emailEntry.SetBinding(Entry.TextProperty, new Binding("FieldValue"));
        emailEntry.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "5"));

        var answerPicker = new Picker
        {
            Title = "Select",
            Style = (Style)FindResource("PickerFontStyle"),
            BackgroundColor = Colors.White,
            TextColor = Colors.Gray,
            ItemDisplayBinding = new Binding("."),
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        // The options come from the item's SelectAnswerList. ItemDisplayBinding "." shows each
        // option as the item's own string form, and the chosen option is written back to
        // FieldValue.
        answerPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("SelectAnswerList", BindingMode.TwoWay));
        answerPicker.SetBinding(Picker.SelectedItemProperty, new Binding("FieldValue", BindingMode.TwoWay));

        var dropdownImage = new Image
        {
            Source = ImageSource.FromFile("dropdown_gray_picker"),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 20,
            HeightRequest = 20,
            Margin = new Thickness(0, 0, 10, 0)
        };

        // Neither child gets a row or column, so both sit in the single cell. The end-aligned
        // arrow image overlays the right edge of the picker as a dropdown indicator. Visibility is
        // bound on this grid, not on the picker.
        var pickerGrid = new Grid
        {
            HeightRequest = 40,
            Margin = new Thickness(0, 5, 0, 0),
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        pickerGrid.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "3"));
        pickerGrid.Children.Add(answerPicker);
        pickerGrid.Children.Add(dropdownImage);

        var datePicker = new DatePicker
        {
            Style = (Style)FindResource("DatePickerFontStyle"),
            VerticalOptions = LayoutOptions.StartAndExpand
        };
        // The date picker binds Date to FieldValue too, and it is built even for fields whose type
        // code hides it.
        datePicker.SetBinding(DatePicker.DateProperty, new Binding("FieldValue"));

        var calendarImage = new FFImageLoading.Maui.CachedImage
        {
            Source = ImageSource.FromFile("calendar_icon.png"),
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Aspect = Aspect.AspectFit,
            WidthRequest = 30,
            HeightRequest = 30
        };

        var dateRow = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Padding = new Thickness(0),
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        dateRow.Children.Add(datePicker);
        dateRow.Children.Add(calendarImage);

        // A one-unit-high BoxView in the border color draws an underline beneath the date row.
        var dateUnderline = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = (Color)FindResource("BorderColor")
        };

        var dateLayout = new StackLayout
        {
            Orientation = StackOrientation.Vertical
        };
        dateLayout.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "7"));
        dateLayout.Children.Add(dateRow);
        dateLayout.Children.Add(dateUnderline);

        // The file list and the image list below bind the same AttachmentList and
        // AttachmentListHeight. They differ only in item template and in visibility code ("6"
        // against "8"), so at most one is meant to show per field. The height comes from the item
        // instead of being measured from the content.
        var fileAttachmentList = new CollectionView
        {
            BackgroundColor = Colors.White,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            SelectionMode = SelectionMode.None,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            ItemTemplate = new DataTemplate(LoadAttachmentTemplate)
        };
        fileAttachmentList.SetBinding(VisualElement.HeightRequestProperty, new Binding("AttachmentListHeight"));
        fileAttachmentList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("AttachmentList", BindingMode.TwoWay));
        fileAttachmentList.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "6"));

        var imageAttachmentList = new CollectionView
        {
            BackgroundColor = Colors.White,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            SelectionMode = SelectionMode.None,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            ItemTemplate = new DataTemplate(LoadImageAttachmentTemplate)
        };
        imageAttachmentList.SetBinding(VisualElement.HeightRequestProperty, new Binding("AttachmentListHeight"));
        imageAttachmentList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("AttachmentList", BindingMode.TwoWay));
        imageAttachmentList.SetBinding(VisualElement.IsVisibleProperty, FieldTypeBinding(questionTypeConverter, "8"));

        // Child order sets the vertical stacking: the header first, then each input type, then the
        // attachment lists. Hidden children take no space, so only the matching input shows under
        // the title.
        var fieldLayout = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        fieldLayout.Children.Add(headerLayout);
        fieldLayout.Children.Add(textEditor);
        fieldLayout.Children.Add(numberLayout);
        fieldLayout.Children.Add(textEntry);
        fieldLayout.Children.Add(emailEntry);
        fieldLayout.Children.Add(pickerGrid);
        fieldLayout.Children.Add(dateLayout);
        fieldLayout.Children.Add(fileAttachmentList);
        fieldLayout.Children.Add(imageAttachmentList);

        var fieldFrame = new Frame
        {
            CornerRadius = 5,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            HasShadow = false,
            IsClippedToBounds = true,
            VerticalOptions = LayoutOptions.StartAndExpand,
            Padding = new Thickness(10),
            BorderColor = (Color)FindResource("BorderColor"),
            Content = fieldLayout
        };
        // The frame's background follows the item's MessageBackgroundColor, so the item can
        // recolor a single field card.
        fieldFrame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("MessageBackgroundColor"));

        // The horizontal root adds the outer margin and padding around the framed card. Its
        // spacing of 0 keeps its single child flush.
        var rootLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(10, 5, 10, 0),
            Padding = new Thickness(2),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Spacing = 0
        };
        rootLayout.Children.Add(fieldFrame);
        return rootLayout;
    }

}
