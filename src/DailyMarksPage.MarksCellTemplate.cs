/*
 * Builds in code the list cell for each mark group on the daily marks page. Each cell has a
 * tappable header frame and, under it, a nested list of sub-course rows. The header shows the
 * curriculum name with its bounds, the result, an optional letter, an arrow and an effort value.
 * Bindings without a source resolve against the row item, while those sourced from root reach the
 * page's own BindingContext. The root field must be set before LoadDataTemplate runs, because the
 * tap command, effort visibility, resource lookup and the nested row template all go through it.
 */
using System;

using FFImageLoading.Forms;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using iOS = Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace pelriTia.MobileApp.Views
{
  public partial class DailyMarksPage : ContentPageBase<DailyMarksForm>
  {
    private sealed partial class MarksCellTemplate
    {
      /// <summary>
      /// The owning page, which supplies the page-level bindings and the sub-course row template,
      /// and whose resources FindResource searches first.
      /// </summary>
      internal DailyMarksPage root;

      /// <summary>
      /// Returns a new ViewCell on each call, so no view is shared between rows.
      /// </summary>
      internal object LoadDataTemplate()
      {
        var cell = new ViewCell();

        var layout = new StackLayout
        {
          Padding = new Thickness(5, 5, 5, 0),
          Spacing = 0,
          VerticalOptions = LayoutOptions.StartAndExpand
        };

        var frame = new Frame
        {
          CornerRadius = 5f,
          Margin = new Thickness(5, 0, 5, 0),
          HasShadow = false,
          Padding = new Thickness(0),
          VerticalOptions = LayoutOptions.CenterAndExpand,
          BorderColor = (Color)FindResource("BorderColor"),
          IsClippedToBounds = true
        };

        var expandTap = new TapGestureRecognizer();
        // The command lives on the page's view model, not on the row, so its path goes through
        // root's BindingContext. The "." parameter passes the row item itself, telling the command
        // which group was tapped.
        expandTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ExpandClickCommand", source: root));
        expandTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        frame.GestureRecognizers.Add(expandTap);

        var headerGrid = new Grid { VerticalOptions = LayoutOptions.CenterAndExpand };
        headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        // The title gets 0.6 and the result block 0.25 of the star-sized width. The Auto columns 0
        // and 3 size to their content, and column 0 is given no child.
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.25, GridUnitType.Star) });
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var curriculumSpan = new Span();
        curriculumSpan.SetBinding(Span.TextProperty, new Binding("ParentMarksData.CurriculumName"));
        var lowerBoundSpan = new Span();
        lowerBoundSpan.SetBinding(Span.TextProperty, new Binding("ParentMarksData.ElementPropertiesModel.LowerBound"));
        var higherBoundSpan = new Span();
        higherBoundSpan.SetBinding(Span.TextProperty, new Binding("ParentMarksData.ElementPropertiesModel.HigherBound"));

        // The title renders as name, then the bounds in brackets; for example, name "Math" with
        // bounds 0 and 100 gives "Math ( 0 - 100 )".
        var formattedTitle = new FormattedString();
        formattedTitle.Spans.Add(curriculumSpan);
        formattedTitle.Spans.Add(new Span { Text = " ( " });
        formattedTitle.Spans.Add(lowerBoundSpan);
        formattedTitle.Spans.Add(new Span { Text = " - " });
        formattedTitle.Spans.Add(higherBoundSpan);
        formattedTitle.Spans.Add(new Span { Text = " )" });

        var titleLabel = new Label
        {
          HorizontalOptions = LayoutOptions.StartAndExpand,
          Style = (Style)FindResource("TitleLabelStyle"),
          VerticalOptions = LayoutOptions.CenterAndExpand,
          FormattedText = formattedTitle
        };
        Grid.SetRow(titleLabel, 0);
        Grid.SetColumn(titleLabel, 1);
        headerGrid.Children.Add(titleLabel);

        var resultGrid = new Grid
        {
          ColumnSpacing = -5,
          HorizontalOptions = LayoutOptions.CenterAndExpand,
          VerticalOptions = LayoutOptions.CenterAndExpand
        };
        resultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        resultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        resultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        Grid.SetRow(resultGrid, 0);
        Grid.SetColumn(resultGrid, 2);

        var resultLabel = new Label
        {
          Margin = new Thickness(10, 0, 0, 0),
          Style = (Style)FindResource("TitleLabelStyle"),
          VerticalOptions = LayoutOptions.CenterAndExpand
        };
        // F2 shows a numeric result with two decimals, so 7.5 appears as "7.50".
        resultLabel.SetBinding(Label.TextProperty, new Binding("ParentMarksData.ResultModel.Result", stringFormat: "{0:F2}"));
        resultGrid.Children.Add(resultLabel);

        var letterLabel = new Label
        {
          Margin = new Thickness(10, 0, 0, 0),
          Style = (Style)FindResource("TitleLabelStyle"),
          BackgroundColor = Color.LightGreen,
          VerticalOptions = LayoutOptions.CenterAndExpand
        };
        letterLabel.SetBinding(Label.TextProperty, new Binding("ParentMarksData.ResultModel.Letter"));
        // The letter is shown only while the row's MarksEntryModel.UseTextBox is true.
        letterLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("MarksEntryModel.UseTextBox"));
        Grid.SetColumn(letterLabel, 1);
        resultGrid.Children.Add(letterLabel);

        var arrowImage = new CachedImage
        {
          HorizontalOptions = LayoutOptions.EndAndExpand,
          VerticalOptions = LayoutOptions.CenterAndExpand,
          Margin = new Thickness(10, 0, 0, 0),
          Scale = 1.5
        };
        arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ParentMarksData.ArrowImageSource"));
        // The arrow's visibility is the sub-course count passed through the
        // IntToBoolValueConverter resource.
        arrowImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("SubCourseList.Count", converter: (IValueConverter)FindResource("IntToBoolValueConverter")));
        Grid.SetColumn(arrowImage, 2);
        resultGrid.Children.Add(arrowImage);

        headerGrid.Children.Add(resultGrid);

        var effortLabel = new Label
        {
          Margin = new Thickness(0, 0, 10, 0),
          HorizontalOptions = LayoutOptions.StartAndExpand,
          Style = (Style)FindResource("TitleLabelStyle"),
          VerticalOptions = LayoutOptions.CenterAndExpand
        };
        effortLabel.SetBinding(Label.TextProperty, new Binding("ParentMarksData.EffortsResultModel.Result"));
        // Effort visibility is read from the page's view model rather than the row, so it is set
        // once for the page and not per item.
        effortLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsEffortVisible", source: root));
        Grid.SetRow(effortLabel, 0);
        Grid.SetColumn(effortLabel, 3);
        headerGrid.Children.Add(effortLabel);

        frame.Content = headerGrid;
        layout.Children.Add(frame);

        // RetainElement keeps a built cell per item instead of recycling cells. The fixed 50-unit
        // rows match the header row height.
        var subCourseList = new SwipeGestureListview(ListViewCachingStrategy.RetainElement)
        {
          HasUnevenRows = false,
          RowHeight = 50,
          Margin = new Thickness(6, 0, 6, 0),
          VerticalScrollBarVisibility = ScrollBarVisibility.Never,
          BackgroundColor = Color.White,
          SelectionMode = ListViewSelectionMode.None
        };
        subCourseList.SetBinding(ListView.ItemsSourceProperty, new Binding("SubCourseList", BindingMode.TwoWay));
        subCourseList.SetValue(iOS.ListView.SeparatorStyleProperty, iOS.SeparatorStyle.FullWidth);
        // The sub-course list stays hidden until the group's ParentMarksData.IsExpandMode becomes
        // true.
        subCourseList.SetBinding(VisualElement.IsVisibleProperty, new Binding("ParentMarksData.IsExpandMode"));

        // The sub-course rows are the page's element template, whose bindings and resources are
        // the page's.
        subCourseList.ItemTemplate = (DataTemplate)root.LoadDataTemplate();
        layout.Children.Add(subCourseList);

        cell.View = layout;
        return cell;
      }

      private object FindResource(string key)
      {
        // The page's own dictionary wins. If root is null, has no resources or lacks the key, the
        // lookup falls back to the application-wide dictionary.
        if (root is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
          return value;
        return Application.Current.Resources[key];
      }
    }
  }
}
