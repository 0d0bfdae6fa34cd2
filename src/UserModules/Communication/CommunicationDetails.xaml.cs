/*
 * Builds the message-detail page in code: a header above a message list, with right swipes bound
 * to the side-menu command and content-grid size changes sent to ScreenSizeChangedCommand.
 */
using CommunityToolkit.Maui.Views;
using FFImageLoading.Maui;
using pelriTia.pelriTiaServices.Reflection;
using pelriTia.pelriTiaServices.Reflection.BusinessObjects;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.Enums;
using pelriTia.MobileApp.Extentions;
using pelriTia.MobileApp.Models;
using pelriTia.MobileApp.Services;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.Communication
{
    public partial class CommunicationDetails : ContentPage
    {
        /// <summary>
        /// Set to this page so swipe bindings can read BindingContext through it.
        /// </summary>
        private ContentPage communicationdetails;

        public CommunicationDetails()
        {
            InitializeComponent();
            
        }

        private void InitializeComponent()
        {
            communicationdetails = this;
            NavigationPage.SetHasNavigationBar(this, false);

            var pageGrid = new Grid();
            var pageSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            pageSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: communicationdetails));
            pageGrid.GestureRecognizers.Add(pageSwipe);

            var contentGrid = new Grid
            {
                RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star) },
                ColumnDefinitions = { new ColumnDefinition(GridLength.Star) }
            };
            contentGrid.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("BorderColor"));

            var sizeChangedBehavior = new EventToCommandBehavior();
            sizeChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "SizeChanged");
            sizeChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("ScreenSizeChangedCommand"));
            contentGrid.Behaviors.Add(sizeChangedBehavior);

            var contentSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            contentSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: communicationdetails));
            contentGrid.GestureRecognizers.Add(contentSwipe);

            var header = new ContentView { BackgroundColor = Colors.White };
            header.SetValue(TemplatedView.ControlTemplateProperty, FindStaticResource("BeamHeader"));
            Grid.SetRow(header, 0);
            Grid.SetColumn(header, 0);
            contentGrid.Children.Add(header);

            var messagesLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10),
                Resources = new ResourceDictionary
                {
                    { "VisiblityConverter", new VisiblityConverter() },
                    { "AttachmentFileStatusToSourceConverter", new AttachmentFileStatusToSourceConverter() },
                    { "UrlDecodeConverter", new UrlDecodeConverter() },
                    { "AttachmentFileToImageSourceConverter", new AttachmentFileToImageSourceConverter() },
                    { "SentMessageStatusToIconConverter", new SentMessageStatusToIconConverter() }
                }
            };
            Grid.SetRow(messagesLayout, 1);
            Grid.SetColumn(messagesLayout, 0);

            var messagesList = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                Margin = new Thickness(5),
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };
            messagesList.SetBinding(ListView.ItemsSourceProperty, new Binding("CommunicationMessageDetails", BindingMode.TwoWay));
            messagesList.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("ListViewBackgroundColor"));
            messagesList.ItemTemplate = new DataTemplate(LoadMessageTemplate);

            messagesLayout.Children.Add(messagesList);
            contentGrid.Children.Add(messagesLayout);
            pageGrid.Children.Add(contentGrid);
            Content = pageGrid;
        }

        /// <summary>
        /// Yields null when no application is running or the key is absent.
        /// </summary>
        private static object FindStaticResource(string key)
        {
            return Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) ? value : null;
        }
    }
}
