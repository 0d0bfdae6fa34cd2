using FFImageLoading.Maui;
using FFImageLoading.Transformations;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.Constants;
using pelriTia.MobileApp.Controls;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.ViewModels.Common;
using pelriTia.MobileApp.Views.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using Mopups.Services;
using pelriTia.MobileApp.Views.Popups;
using Timer = System.Timers.Timer;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using pelriTia.MobileApp.Views.UserModules.Behaviours;
using pelriTia.MobileApp.Views.UserModules.Approvals;
using System.Threading;
using System.Linq.Expressions;
using pelriTia.MobileApp.Helpers;
using Microcharts;
using Microcharts.Maui;
using SkiaSharp;
using pelriTia.MobileApp.Handlers;
#if ANDROID
using static Android.Icu.Text.Transliterator;
#endif

namespace pelriTia.MobileApp.Views.UserModules.Calendar;
public partial class Calendar : ContentPage
{
    public List<CalendarDateViewModel> CalendarDateList = new List<CalendarDateViewModel>();
    public List<CalendarListViewModel> CalendarList = new List<CalendarListViewModel>();
    System.Timers.Timer DropCancelTimer;

    public Calendar()
    {
        InitializeComponent();

        listHelper = new FilterItemListHelper();
        model = new CustomVM<CalendarMonthWiseListModel>();
    }

    private void CalendarDev_OnDaySelectionCompleted(object sender, IEnumerable<CalendarDayStatus> e)
    {
    }

    private void Calendar_WeekChanged(object sender, EventArgs e)
    {
    }

    private DataTemplate CreateGroupHeaderTemplate()
    {
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                ColumnSpacing = 10,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            grid.SetValue(Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, FindStaticResource("BorderColor"));

            var headerStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            Grid.SetColumn(headerStack, 1);

            var colorDot = new StackLayout();
            colorDot.SetBinding(Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
                new Binding("ParentItem.WorkTypeColor", converter: (IValueConverter)FindStaticResource("ColorCodeConverter")));

            var colorFrame = new Frame
            {
                HeightRequest = 28,
                WidthRequest = 28,
                CornerRadius = 14,
                Padding = new Thickness(0),
                Scale = 0.4,
                Margin = new Thickness(0),
                HasShadow = false,
                IsClippedToBounds = true,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Content = colorDot
            };
            headerStack.Children.Add(colorFrame);

            var keySpan = new Span();
            keySpan.SetBinding(Span.TextProperty, "Key");
            var countSpan = new Span();
            countSpan.SetBinding(Span.TextProperty, "ChildListItemCount");

            var titleLabel = new Label
            {
                FontSize = 16,
                Padding = new Thickness(0)
            };
            titleLabel.SetValue(Microsoft.Maui.Controls.VisualElement.StyleProperty, FindStaticResource("DescriptionLabelStyle"));
            titleLabel.FontFamily = "MontserratSemiBold";
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            titleLabel.FormattedText = new FormattedString
            {
                Spans =
                {
                    keySpan,
                    new Span { Text = " (" },
                    countSpan,
                    new Span { Text = ") " }
                }
            };
            headerStack.Children.Add(titleLabel);

            grid.Children.Add(headerStack);
            return new ViewCell { View = grid };
        });
    }

    private object FindStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        var application = Microsoft.Maui.Controls.Application.Current;
        if (application != null && application.Resources.TryGetValue(key, out value))
            return value;
        throw new KeyNotFoundException($"StaticResource not found for key {key}");
    }
}
