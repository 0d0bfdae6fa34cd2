/*
 * Builds in code the view for one form field on the data collection page: a title row with a
 * required marker and attachment links, then one input control for each field kind, all inside a
 * bordered frame. Every input is created up front, and the inputs all bind to the same FieldValue
 * on the field item. Each input's IsVisible goes through QuestionTypeConverter, which gets the
 * item's FieldTypeId and the control's type code as its parameter. Command bindings use this page
 * as their source, so taps and picker changes reach the page's BindingContext, with the field item
 * passed as the parameter. Styles and colors come from FindResource, which checks page resources
 * before application resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
using FFImageLoading.Forms;
using LabelHtml.Forms.Plugin.Abstractions;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.CustomRenderers;

namespace pelriTia.MobileApp.Views
{
    public partial class DataCollectionPage : ContentPageBase<Forms.DataCollectionForm>
    {
        /// <summary>
        /// Every path in this tree is relative, so it resolves against whatever BindingContext the
        /// returned view is given. The type codes used are "1" editor, "2" phone, "3" picker, "4"
        /// number, "5" email, "6" file link and list, "7" date and "8" image link and list. For
        /// example, an item whose FieldTypeId the converter matches with "2" would show the phone
        /// row among the inputs.
        /// </summary>
        private object LoadFieldTemplate()
        {
            var titleLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            var requiredLabel = new Label
            {
                Text = "*",
                TextColor = Color.Red,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The red asterisk is bound to IsRequired, so it is hidden when a field is not
            // required.
            requiredLabel.SetBinding(VisualElement.IsVisibleProperty, "IsRequired");
            titleLayout.Children.Add(requiredLabel);

            var titleLabel = new HtmlLabel
            {
                Style = (Style)FindResource("TitleLabelStyle"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            // HtmlLabel is used so that FieldTitle can carry HTML markup rather than plain text.
            titleLabel.SetBinding(Label.TextProperty, "FieldTitle");
            titleLayout.Children.Add(titleLabel);

            var selectFileLabel = new Label
            {
                Text = "Select File",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)FindResource("DescriptionLabelStyle"),
                Margin = new Thickness(10, 0, 0, 0),
                TextDecorations = TextDecorations.Underline
            };
            selectFileLabel.SetBinding(VisualElement.IsVisibleProperty, CreateFieldTypeBinding("6"));
            // The file link and the image link share this same command. Any difference between
            // file and image handling has to come from the field item passed as the parameter.
            selectFileLabel.GestureRecognizers.Add(CreateAttachmentTapGesture());
            titleLayout.Children.Add(selectFileLabel);

            var uploadImageLabel = new Label
            {
                Text = "Upload Image",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)FindResource("DescriptionLabelStyle"),
                Margin = new Thickness(10, 0, 0, 0),
                TextDecorations = TextDecorations.Underline
            };
            uploadImageLabel.SetBinding(VisualElement.IsVisibleProperty, CreateFieldTypeBinding("8"));
            uploadImageLabel.GestureRecognizers.Add(CreateAttachmentTapGesture());
            titleLayout.Children.Add(uploadImageLabel);

            var fieldLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            fieldLayout.Children.Add(titleLayout);

            var textEditor = new Editor
            {
                Placeholder = "Enter here",
                Style = (Style)FindResource("EditorFontStyle")
            };
            // Hidden controls keep their bindings too, so all visible inputs read and write the
            // one FieldValue property of the item.
            textEditor.SetBinding(Editor.TextProperty, "FieldValue");
            textEditor.SetBinding(VisualElement.IsVisibleProperty, CreateFieldTypeBinding("1"));
            fieldLayout.Children.Add(textEditor);

            var phoneLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            phoneLayout.SetBinding(VisualElement.IsVisibleProperty, CreateFieldTypeBinding("2"));

            // The "05" prefix is read-only and unbound, so it never becomes part of FieldValue.
            // Only the digits typed in the entry next to it are stored.
            var phonePrefixEntry = new Entry
            {
                Text = "05",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsReadOnly = true,
                Style = (Style)FindResource("EditorFontStyle")
            };
            phoneLayout.Children.Add(phonePrefixEntry);

            var phoneEntry = new Entry
            {
                Style = (Style)FindResource("EditorFontStyle"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Keyboard = Keyboard.Numeric
            };
            phoneEntry.SetBinding(Entry.TextProperty, "FieldValue");
            phoneLayout.Children.Add(phoneEntry);
            fieldLayout.Children.Add(phoneLayout);

            var numberEntry = new Entry
            {
                Style = (Style)FindResource("EditorFontStyle")
            };
            numberEntry.SetBinding(Entry.TextProperty, "FieldValue");
            numberEntry.SetBinding(VisualElement.IsVisibleProperty, CreateFieldTypeBinding("4"));
            fieldLayout.Children.Add(numberEntry);

            var emailEntry = new Entry
            {
                Placeholder = "Email",
                Style = (Style)FindResource("EditorFontStyle")
            };
            emailEntry.SetBinding(Entry.TextProperty, "FieldValue");
            emailEntry.SetBinding(VisualElement.IsVisibleProperty, CreateFieldTypeBinding("5"));
            fieldLayout.Children.Add(emailEntry);

            var answerPicker = new PickerWithBorder
            {
                Title = "Select",
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)FindResource("PickerFontStyle"),
                ItemDisplayBinding = new Binding(".")
            };
            answerPicker.SetValue(PickerWithBorder.ImageProperty, "dropdown_gray");
            answerPicker.SetBinding(Picker.ItemsSourceProperty, "SelectAnswerList", BindingMode.TwoWay);
            // ItemDisplayBinding "." shows each list entry as itself. The chosen entry object is
            // written straight into FieldValue.
            answerPicker.SetBinding(Picker.SelectedItemProperty, "FieldValue");
            answerPicker.SetBinding(VisualElement.IsVisibleProperty, CreateFieldTypeBinding("3"));

            var pickerBehavior = new EventToCommandBehavior();
            pickerBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "SelectedIndexChanged");
            pickerBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, ".");
            // Binding with source this reaches past the field item to the page's view model. The
            // "." parameter hands that command the field item whose selection changed.
            pickerBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.PickerChangedEventCommand", source: this));
            answerPicker.Behaviors.Add(pickerBehavior);
            fieldLayout.Children.Add(answerPicker);

            var dateLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            dateLayout.SetBinding(VisualElement.IsVisibleProperty, CreateFieldTypeBinding("7"));

            var datePickerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var datePicker = new DatePicker
            {
                Style = (Style)FindResource("DatePickerFontStyle"),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // The date picker binds DateProperty to the same FieldValue that the text inputs use.
            // The value therefore has to be something the binding can carry as a DateTime for this
            // field kind.
            datePicker.SetBinding(DatePicker.DateProperty, "FieldValue");
            datePickerLayout.Children.Add(datePicker);

            var calendarImage = new CachedImage
            {
                Source = "Calendar_icon.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Aspect = Aspect.AspectFit,
                WidthRequest = 30,
                HeightRequest = 30
            };
            Grid.SetRow(calendarImage, 0);
            Grid.SetColumn(calendarImage, 0);
            datePickerLayout.Children.Add(calendarImage);
            dateLayout.Children.Add(datePickerLayout);

            // A 1-unit-high BoxView in the border color draws a line under the date row, in place
            // of an entry underline.
            var dateUnderline = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = (Color)FindResource("BorderColor")
            };
            dateLayout.Children.Add(dateUnderline);
            fieldLayout.Children.Add(dateLayout);

            // Two attachment lists are built, one for file fields and one for image fields, with
            // the attachment row template; only the one matching FieldTypeId is shown.
            fieldLayout.Children.Add(CreateAttachmentListView("6", CreateAttachmentItemTemplate().CreateContent));
            fieldLayout.Children.Add(CreateAttachmentListView("8", CreateAttachmentItemTemplate().CreateContent));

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
            // The frame background comes from the item's MessageBackgroundColor, so each field can
            // be tinted on its own.
            fieldFrame.SetBinding(VisualElement.BackgroundColorProperty, "MessageBackgroundColor");

            // The frame is wrapped in a horizontal layout with zero spacing, so the outer margin
            // and padding set the gap between consecutive fields.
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

        /// <summary>
        /// The factory is wrapped in a DataTemplate, which calls it for each row. Both lists built
        /// by the field template bind to the same AttachmentList and differ only in the type code
        /// that governs their visibility.
        /// </summary>
        private SwipeGestureListview CreateAttachmentListView(string fieldType, Func<object> loadItemTemplate)
        {
            var listView = new SwipeGestureListview
            {
                HasUnevenRows = true,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                SelectionMode = ListViewSelectionMode.None,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(loadItemTemplate)
            };
            // The height comes from the item's AttachmentListHeight rather than from the number of
            // rows. That value must be kept in step with AttachmentList for all rows to show.
            listView.SetBinding(VisualElement.HeightRequestProperty, "AttachmentListHeight");
            listView.SetBinding(ListView.ItemsSourceProperty, "AttachmentList", BindingMode.TwoWay);
            listView.SetBinding(VisualElement.IsVisibleProperty, CreateFieldTypeBinding(fieldType));
            return listView;
        }

        private TapGestureRecognizer CreateAttachmentTapGesture()
        {
            var tapGesture = new TapGestureRecognizer();
            // As with the picker, the command is resolved on the page's BindingContext, and the
            // field item is the parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddAttachmentClickCommand", source: this));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            return tapGesture;
        }

        private Binding CreateFieldTypeBinding(string fieldType)
        {
            // The converter is looked up again on each call. The same resource must therefore
            // exist under the "QuestionTypeConverter" key before the template is built.
            return new Binding("FieldTypeId", converter: (IValueConverter)FindResource("QuestionTypeConverter"), converterParameter: fieldType);
        }

        private object FindResource(string key)
        {
            // Page resources win over application resources. A null page dictionary skips straight
            // to the application lookup.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // A key that is absent here as well is not handled by this method, so every key used
            // above must be defined in one of the two dictionaries.
            return Application.Current.Resources[key];
        }
    }
}
