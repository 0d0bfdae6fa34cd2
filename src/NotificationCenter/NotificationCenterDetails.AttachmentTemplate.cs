/*
 * Builds in code the row template for an attachment list on the notification details page. Each
 * row is a horizontal stack holding a fixed attachment icon and the item's Title, and a converter
 * bound to that same Title decides whether the row is shown. The converter and the label style are
 * looked up first in the page's resources and then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DLToolkit.Forms.Controls;
using FFImageLoading.Forms;
using ReactiveUI;

using pelriTia.Common.Framework;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.NotificationCenter;

namespace pelriTia.MobileApp.Views.NotificationCenter
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class NotificationCenterDetails : ContentPageBase<NotificationCenterDetailsForm>
    {
        public NotificationCenterDetails()
        {
            InitializeComponent();
        }

        private DataTemplate CreateAttachmentItemTemplate()
        {
            // The factory runs once for each row it creates, so every cell gets its own views, and
            // bindings resolve against that row's item.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 10, 0, 0),
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // If the "visiblityConverter" key is missing, the cast gives null and the binding
                // has no converter.
                layout.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("Title", converter: FindResource("visiblityConverter") as IValueConverter));

                var icon = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 20,
                    HeightRequest = 20,
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(4, 0, 0, 0),
                    DownsampleToViewSize = true,
                    Source = ImageSource.FromFile("attachment_icon.png")
                };
                layout.Children.Add(icon);

                var title = new Label
                {
                    MaxLines = 2,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = FindResource("AttachmentTextStyle") as Style,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(10, 0, 0, 0)
                };
                title.SetBinding(Label.TextProperty, "Title");
                layout.Children.Add(title);

                return new ViewCell { View = layout };
            });
        }

        /// <summary>
        /// Page resources win over application resources for the same key, and null is returned
        /// when neither has it. Callers cast with as, so a missing or wrongly typed entry becomes
        /// null rather than an exception.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
