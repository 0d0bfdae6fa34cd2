/*
 * Builds the complaint form in code: a header row above a content stack holding status, title,
 * category and student pickers, an HTML message view, an attachment list and Submit/Delete
 * buttons, mostly bound to binding-context properties.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.Core.UserControls;
using pelriTia.MobileApp.Forms;
using pelriTia.Portal.ViewModels.Complaints;
using FFImageLoading.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
namespace pelriTia.MobileApp.Views.UserModules.Complaints
{
    public partial class RaiseComplaints : ContentPage
    {
        private RaiseComplaints raiseComplaintPage;
        private WebView BeamDetails;

        private static object FindResource(string key)
        {
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// The page and the message web view are registered in the page's name scope so they can be
        /// looked up by name; they are also kept in the two fields.
        /// </summary>
        private void InitializeComponent()
        {
            var visiblityConverter = new VisiblityConverter();
            var attachmentConverter = new AttachmentFileToImageSourceConverter();
            var complaintStatusConverter = new ComplaintStatusConverter();

            var rootGrid = new Grid();
            var messageWebView = new WebView();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("raiseComplaintPage", this);
            if (StyleId == null)
            {
                StyleId = "raiseComplaintPage";
            }
            nameScope.RegisterName("BeamDetails", messageWebView);
            if (messageWebView.StyleId == null)
            {
                messageWebView.StyleId = "BeamDetails";
            }
            raiseComplaintPage = this;
            BeamDetails = messageWebView;

            var resources = new ResourceDictionary();
            resources.Add("visiblityConverter", visiblityConverter);
            resources.Add("AttachmentFileToImageSourceConverter", attachmentConverter);
            resources.Add("ComplaintStatusConverter", complaintStatusConverter);
            rootGrid.Resources = resources;

            SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
            SetValue(NavigationPage.HasNavigationBarProperty, false);

            rootGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            rootGrid.SetValue(VisualElement.BackgroundColorProperty, FindResource("BorderColor"));
            rootGrid.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star));
            rootGrid.ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star));
            rootGrid.Margin = new Thickness(0, 0, 0, 0);

            var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
            rootGrid.GestureRecognizers.Add(swipeGesture);

            var header = new ContentView();
            header.SetValue(TemplatedView.ControlTemplateProperty, FindResource("BeamHeader"));
            header.BackgroundColor = Colors.White;
            Grid.SetRow(header, 0);
            rootGrid.Children.Add(header);

            var contentLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetRow(contentLayout, 1);

            // Details section
            var detailsLayout = new StackLayout
            {
                Padding = new Thickness(20, 20, 20, 0),
                Spacing = 0
            };
            detailsLayout.SetValue(VisualElement.BackgroundColorProperty, FindResource("BorderColor"));

            var statusGrid = new Grid
            {
                RowSpacing = 10,
                Margin = new Thickness(0, 0, 0, 10)
            };
            statusGrid.SetValue(VisualElement.BackgroundColorProperty, FindResource("BorderColor"));
            statusGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEdit"));
            statusGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            statusGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

            var createdDateTitle = new Label();
            Grid.SetColumn(createdDateTitle, 0);
            Grid.SetRow(createdDateTitle, 0);
            createdDateTitle.SetValue(VisualElement.StyleProperty, FindResource("TitleLabelStyle"));
            createdDateTitle.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedComplaint.CreatedDate", converter: visiblityConverter));
            createdDateTitle.Text = "Created Date";
            createdDateTitle.FontAttributes = FontAttributes.Bold;
            createdDateTitle.FontSize = 16;
            statusGrid.Children.Add(createdDateTitle);

            var statusTitle = new Label();
            Grid.SetColumn(statusTitle, 0);
            Grid.SetRow(statusTitle, 1);
            statusTitle.SetValue(VisualElement.StyleProperty, FindResource("TitleLabelStyle"));
            statusTitle.Text = "Complaint Status";
            statusTitle.FontAttributes = FontAttributes.Bold;
            statusTitle.FontSize = 16;
            statusGrid.Children.Add(statusTitle);

            var createdDateValue = new Label { FontAttributes = FontAttributes.Bold };
            Grid.SetColumn(createdDateValue, 1);
            Grid.SetRow(createdDateValue, 0);
            createdDateValue.SetValue(VisualElement.StyleProperty, FindResource("DescriptionLabelStyle"));
            createdDateValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedComplaint.CreatedDate", converter: visiblityConverter));
            createdDateValue.SetBinding(Label.TextProperty, new Binding("SelectedComplaint.CreatedDateFormatted", stringFormat: "{0:MMMM dd, yyyy}"));
            createdDateValue.FontSize = 16;
            statusGrid.Children.Add(createdDateValue);

            var statusValue = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16
            };
            Grid.SetColumn(statusValue, 1);
            Grid.SetRow(statusValue, 1);
            statusValue.SetValue(VisualElement.StyleProperty, FindResource("DescriptionLabelStyle"));
            statusValue.SetBinding(Label.TextProperty, new Binding("SelectedComplaint.StatusName", converter: complaintStatusConverter));
            statusGrid.Children.Add(statusValue);

            detailsLayout.Children.Add(statusGrid);

            var titleLabel = new Label
            {
                Text = "Message Title",
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 5, 0, 0)
            };
            titleLabel.SetValue(VisualElement.StyleProperty, FindResource("TitleLabelStyle"));
            titleLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            titleLabel.VerticalTextAlignment = TextAlignment.End;
            titleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEdit"));
            detailsLayout.Children.Add(titleLabel);

            var titleFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 0,
                BorderColor = Colors.Transparent,
                Margin = new Thickness(0, 5, 0, 5),
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var titleEntry = new Entry();
            titleEntry.SetBinding(Entry.TextProperty, new Binding("SelectedComplaint.ComplaintTitle"));
            titleEntry.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Entry));
            titleEntry.HeightRequest = 40;
            titleEntry.MinimumHeightRequest = 40;
            titleEntry.SetValue(VisualElement.StyleProperty, FindResource("TitleLabelStyle"));
            titleEntry.Margin = new Thickness(0, 0, 0, 0);
            titleEntry.Placeholder = "Message Title";
            titleEntry.Keyboard = Keyboard.Text;
            titleEntry.PlaceholderColor = Colors.Gray;
            titleEntry.VerticalOptions = LayoutOptions.FillAndExpand;
            titleEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            titleEntry.VerticalTextAlignment = TextAlignment.Center;
            titleEntry.HorizontalTextAlignment = TextAlignment.Start;
            titleFrame.Content = titleEntry;
            detailsLayout.Children.Add(titleFrame);

            var categoryLabel = new Label
            {
                Text = "Category",
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 0, 0, 0)
            };
            categoryLabel.SetValue(VisualElement.StyleProperty, FindResource("TitleLabelStyle"));
            categoryLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            categoryLabel.VerticalTextAlignment = TextAlignment.End;
            categoryLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEdit"));
            detailsLayout.Children.Add(categoryLabel);

            var categoryGrid = new Grid
            {
                BackgroundColor = Colors.White,
                Margin = new Thickness(0, 5, 0, 0)
            };
            var categoryPicker = new Picker { Title = "Select Category" };
            categoryPicker.SetValue(VisualElement.StyleProperty, FindResource("PickerFontStyle"));
            categoryPicker.BackgroundColor = Colors.White;
            categoryPicker.TextColor = Colors.Gray;
            categoryPicker.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsResolved"));
            categoryPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("CategoryList"));
            categoryPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedCategory", BindingMode.TwoWay));
            categoryPicker.ItemDisplayBinding = new Binding("ItemName");
            categoryPicker.VerticalOptions = LayoutOptions.EndAndExpand;
            categoryGrid.Children.Add(categoryPicker);
            var categoryDropdown = new Image
            {
                Source = ImageSource.FromFile("dropdown_gray_picker"),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 20,
                HeightRequest = 20,
                Margin = new Thickness(0, 0, 10, 0)
            };
            categoryGrid.Children.Add(categoryDropdown);
            detailsLayout.Children.Add(categoryGrid);

            var categoryError = new Label
            {
                Text = "Please select category",
                Margin = new Thickness(3, 0, 0, 0)
            };
            categoryError.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCategoryErrVisible"));
            categoryError.VerticalOptions = LayoutOptions.StartAndExpand;
            categoryError.VerticalTextAlignment = TextAlignment.Start;
            categoryError.TextColor = Colors.Red;
            categoryError.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            detailsLayout.Children.Add(categoryError);

            contentLayout.Children.Add(detailsLayout);

            // Student section
            var studentLayout = new StackLayout { Margin = new Thickness(20, 10, 20, 0) };
            studentLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsStudentListVisible"));
            studentLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            studentLayout.SetValue(VisualElement.BackgroundColorProperty, FindResource("BorderColor"));

            var studentGrid = new Grid { BackgroundColor = Colors.White };
            var studentPicker = new Picker { Title = "Select Student" };
            studentPicker.SetValue(VisualElement.StyleProperty, FindResource("PickerFontStyle"));
            studentPicker.BackgroundColor = Colors.White;
            studentPicker.TextColor = Colors.Gray;
            studentPicker.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsResolved"));
            studentPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("StudentList"));
            studentPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedStudent", BindingMode.TwoWay));
            studentPicker.ItemDisplayBinding = new Binding("ItemName");
            studentPicker.VerticalOptions = LayoutOptions.EndAndExpand;
            studentGrid.Children.Add(studentPicker);
            var studentDropdown = new Image
            {
                Source = ImageSource.FromFile("dropdown_gray_picker"),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 20,
                HeightRequest = 20,
                Margin = new Thickness(0, 0, 10, 0)
            };
            studentGrid.Children.Add(studentDropdown);
            studentLayout.Children.Add(studentGrid);
            contentLayout.Children.Add(studentLayout);

            // Message and attachments section
            var messageGrid = new Grid { Padding = new Thickness(20, 0, 20, 10) };
            messageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            messageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var messageLayout = new StackLayout { Spacing = 0 };
            Grid.SetRow(messageLayout, 0);

            var messageHeader = new StackLayout { Orientation = StackOrientation.Horizontal };
            var messageLabel = new Label
            {
                Text = "Message",
                Margin = new Thickness(0, 15, 0, 0),
                FontSize = 16,
                FontAttributes = FontAttributes.Bold
            };
            messageLabel.SetValue(VisualElement.StyleProperty, FindResource("TitleLabelStyle"));
            messageLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            messageLabel.VerticalTextAlignment = TextAlignment.End;
            messageHeader.Children.Add(messageLabel);

            var editImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(10, 15, 0, 0),
                Aspect = Aspect.AspectFit,
                HeightRequest = 20,
                WidthRequest = 20
            };
            editImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsResolved"));
            editImage.DownsampleToViewSize = true;
            editImage.Source = ImageSource.FromFile("edit.png");
            var editTap = new TapGestureRecognizer();
            editTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("EditClickCommand"));
            editImage.GestureRecognizers.Add(editTap);
            messageHeader.Children.Add(editImage);
            messageLayout.Children.Add(messageHeader);

            messageWebView.HeightRequest = 200;
            messageWebView.HorizontalOptions = LayoutOptions.FillAndExpand;
            messageWebView.Margin = new Thickness(0, 5, 0, 0);
            var messageSource = new HtmlWebViewSource();
            messageSource.SetBinding(HtmlWebViewSource.HtmlProperty, new Binding("ComplaintDescription"));
            messageWebView.Source = messageSource;
            messageLayout.Children.Add(messageWebView);
            messageGrid.Children.Add(messageLayout);

            var attachmentLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 10, 0, 0)
            };
            Grid.SetRow(attachmentLayout, 1);

            var attachmentLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = "Attachments: ",
                FontSize = 16,
                FontAttributes = FontAttributes.Bold
            };
            attachmentLabel.SetValue(VisualElement.StyleProperty, FindResource("TitleLabelStyle"));
            attachmentLayout.Children.Add(attachmentLabel);

            var selectFileFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(5),
                Margin = new Thickness(40, 0, 0, 0),
                BackgroundColor = Colors.White,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BorderColor = Color.FromRgb(232, 232, 232),
                CornerRadius = 5,
                HeightRequest = 35
            };
            var selectFileLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            var selectFileTap = new TapGestureRecognizer();
            selectFileTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("AddAttachmentClickCommand"));
            selectFileLayout.GestureRecognizers.Add(selectFileTap);

            var attachmentIcon = new CachedImage
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 15,
                HeightRequest = 15,
                Aspect = Aspect.AspectFit,
                DownsampleToViewSize = true,
                Source = ImageSource.FromFile("attachment_icon.png")
            };
            selectFileLayout.Children.Add(attachmentIcon);

            var selectFileLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Text = "Select File",
                FontSize = 14
            };
            selectFileLabel.SetValue(VisualElement.StyleProperty, FindResource("DescriptionLabelStyle"));
            selectFileLayout.Children.Add(selectFileLabel);

            selectFileFrame.Content = selectFileLayout;
            attachmentLayout.Children.Add(selectFileFrame);
            messageGrid.Children.Add(attachmentLayout);
            contentLayout.Children.Add(messageGrid);

            // Attachment list
            var attachmentList = new ListView { HasUnevenRows = true };
            attachmentList.SetValue(VisualElement.BackgroundColorProperty, FindResource("BorderColor"));
            attachmentList.HorizontalOptions = LayoutOptions.StartAndExpand;
            attachmentList.VerticalOptions = LayoutOptions.FillAndExpand;
            attachmentList.Margin = new Thickness(20, 0, 20, 5);
            attachmentList.SetBinding(ListView.ItemsSourceProperty, new Binding("AttachmentFiles", BindingMode.TwoWay));
            attachmentList.SelectionMode = ListViewSelectionMode.None;
            attachmentList.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            attachmentList.SeparatorVisibility = SeparatorVisibility.None;
            attachmentList.ItemTemplate = new DataTemplate(LoadAttachmentTemplate);
            contentLayout.Children.Add(attachmentList);

            // Buttons
            var buttonLayout = new StackLayout
            {
                Padding = new Thickness(20, 10, 20, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = 20,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            buttonLayout.SetValue(VisualElement.BackgroundColorProperty, FindResource("BorderColor"));
            buttonLayout.VerticalOptions = LayoutOptions.EndAndExpand;

            var submitButton = new Button
            {
                Text = "Submit",
                CornerRadius = 4,
                WidthRequest = 80,
                HeightRequest = 30,
                Padding = new Thickness(5, 0, 5, 0),
                FontSize = 14,
                FontAttributes = FontAttributes.Bold
            };
            submitButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsResolved"));
            submitButton.SetBinding(Button.CommandProperty, new Binding("SendComplaintClickCommand"));
            submitButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            submitButton.TextColor = Colors.White;
            buttonLayout.Children.Add(submitButton);

            var deleteButton = new Button { Text = "Delete" };
            deleteButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEdit"));
            deleteButton.CornerRadius = 4;
            deleteButton.WidthRequest = 80;
            deleteButton.HeightRequest = 30;
            deleteButton.Padding = new Thickness(5, 0, 5, 0);
            deleteButton.FontSize = 14;
            deleteButton.FontAttributes = FontAttributes.Bold;
            deleteButton.SetBinding(Button.CommandProperty, new Binding("DeleteComplaintClickCommand"));
            deleteButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            deleteButton.TextColor = Colors.White;
            buttonLayout.Children.Add(deleteButton);

            contentLayout.Children.Add(buttonLayout);
            rootGrid.Children.Add(contentLayout);

            Content = rootGrid;
        }
    }
}
