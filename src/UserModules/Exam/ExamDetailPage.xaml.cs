/*
 * Builds the exam detail page's visual tree in code. The tree stacks three parts from top to
 * bottom: a header with exam name, description and an elective marker; a grid with date, time,
 * curriculum and exam type; and a scroll area with requirements text above an attachment list.
 * Most labels bind by path to the binding context they inherit, while the attachment list reads
 * its data through the page's own BindingContext. Styles, colors and converters come from
 * GetStaticResource, which checks page resources before application resources.
 */
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Exam
{
    public partial class ExamDetailPage : ContentPage
    {
        /// <summary>
        /// Creates a new tree on every call and returns its root StackLayout as object. Children
        /// are laid out in the order they are added, so the header always sits above the details,
        /// which sit above the scroll area.
        /// </summary>
        private object LoadExamDetailTemplate()
        {
            var root = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Attaching a name scope to the root lets lookups by name within this tree find
            // registered elements. Only the scroll view is registered here, under "scrollview".
            var nameScope = new NameScope();
            NameScope.SetNameScope(root, nameScope);

            // Header: exam name, description and elective marker
            var headerLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // The bottom padding of 10 against 5 on the other sides leaves extra space under the
            // description row.
            var headerFrame = new Frame
            {
                BackgroundColor = Color.FromArgb("#F0F0F0"),
                CornerRadius = 0,
                Padding = new Thickness(5, 5, 5, 10),
                IsClippedToBounds = true,
                BorderColor = (Color)GetStaticResource("BorderColor"),
                HasShadow = false
            };
            var titleStack = new StackLayout
            {
                Padding = new Thickness(18, 2, 2, 2),
                Spacing = 0
            };

            // No explicit source is given, so "ExamName" resolves against whatever binding context
            // the root passes down to this label.
            var examNameLabel = new Label();
            examNameLabel.SetBinding(Label.TextProperty, "ExamName");
            examNameLabel.Style = (Style)GetStaticResource("TitleLabelStyle");
            examNameLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            titleStack.Children.Add(examNameLabel);

            // Holds the description and the elective marker side by side. Spacing is 0, so the
            // marker's 5-unit left margin is the only gap between them.
            var descriptionRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };

            var descriptionLabel = new Label();
            descriptionLabel.SetBinding(Label.TextProperty, "Description");
            descriptionLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            descriptionLabel.Style = (Style)GetStaticResource("DescriptionLabelStyle");
            descriptionLabel.TextColor = (Color)GetStaticResource("LightGrayColor");
            descriptionRow.Children.Add(descriptionLabel);

            var electiveLabel = new Label
            {
                Text = "Elective",
                Margin = new Thickness(5, 0, 0, 0),
                TextColor = Colors.Red
            };
            // Visibility is bound directly to IsElective with no converter. When it is false, the
            // fixed "Elective" text is hidden.
            electiveLabel.SetBinding(VisualElement.IsVisibleProperty, "IsElective");
            electiveLabel.VerticalTextAlignment = TextAlignment.Start;
            electiveLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            descriptionRow.Children.Add(electiveLabel);

            titleStack.Children.Add(descriptionRow);
            headerFrame.Content = titleStack;
            headerLayout.Children.Add(headerFrame);
            root.Children.Add(headerLayout);

            // Details: date, time, curriculum and exam type
            var detailFrame = new Frame
            {
                Padding = new Thickness(2, 0, 2, 10),
                CornerRadius = 0,
                HasShadow = false,
                BorderColor = (Color)GetStaticResource("BorderColor"),
                IsClippedToBounds = true
            };
            // Uses two Auto rows sized to their content and two Star columns that split the width
            // equally. Row 0 holds date and time, and row 1 holds the curriculum on the left and
            // the exam type on the right.
            var detailGrid = new Grid
            {
                Padding = new Thickness(20, 10, 20, 0),
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var dateTimeStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(dateTimeStack, 0);
            Grid.SetColumn(dateTimeStack, 0);
            // Spanning both columns gives date and time the full width instead of the left half
            // only.
            Grid.SetColumnSpan(dateTimeStack, 2);

            var examDateLabel = new Label();
            // ExamDate goes through the "dateTimeFormatConverter" resource before display.
            // ExamTime, just below, is shown as is.
            examDateLabel.SetBinding(Label.TextProperty, new Binding("ExamDate", converter: (IValueConverter)GetStaticResource("dateTimeFormatConverter")));
            examDateLabel.Style = (Style)GetStaticResource("TitleLabelStyle");
            examDateLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            dateTimeStack.Children.Add(examDateLabel);

            var examTimeLabel = new Label();
            examTimeLabel.SetBinding(Label.TextProperty, "ExamTime");
            examTimeLabel.Style = (Style)GetStaticResource("TitleLabelStyle");
            examTimeLabel.Margin = new Thickness(5, 0, 0, 0);
            examTimeLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            dateTimeStack.Children.Add(examTimeLabel);

            detailGrid.Children.Add(dateTimeStack);

            var curriculumStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(curriculumStack, 1);
            Grid.SetColumn(curriculumStack, 0);

            var curriculumNameLabel = new Label();
            curriculumNameLabel.SetBinding(Label.TextProperty, "CurriculumName");
            curriculumNameLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            curriculumNameLabel.Style = (Style)GetStaticResource("DescriptionLabelStyle");
            curriculumNameLabel.VerticalTextAlignment = TextAlignment.Start;
            curriculumStack.Children.Add(curriculumNameLabel);

            var curriculumShortNameLabel = new Label();
            // The string format wraps the short name in brackets, so a value "CS" is displayed as
            // "[CS]" after the full curriculum name.
            curriculumShortNameLabel.SetBinding(Label.TextProperty, new Binding("CurriculumShortName", stringFormat: "[{0}]"));
            curriculumShortNameLabel.Margin = new Thickness(5, 0, 0, 0);
            curriculumShortNameLabel.Style = (Style)GetStaticResource("DescriptionLabelStyle");
            curriculumShortNameLabel.VerticalTextAlignment = TextAlignment.Start;
            curriculumShortNameLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            curriculumStack.Children.Add(curriculumShortNameLabel);

            var curriculumElectiveLabel = new Label
            {
                Text = "Elective",
                Style = (Style)GetStaticResource("DescriptionLabelStyle"),
                Margin = new Thickness(5, 0, 0, 0),
                TextColor = Colors.Red
            };
            // Bound to the same IsElective as the header marker, so both "Elective" labels show or
            // hide together.
            curriculumElectiveLabel.SetBinding(VisualElement.IsVisibleProperty, "IsElective");
            curriculumElectiveLabel.VerticalTextAlignment = TextAlignment.Start;
            curriculumElectiveLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            curriculumStack.Children.Add(curriculumElectiveLabel);

            detailGrid.Children.Add(curriculumStack);

            var examTypeLabel = new Label();
            examTypeLabel.SetBinding(Label.TextProperty, "SelectedExamType");
            Grid.SetRow(examTypeLabel, 1);
            Grid.SetColumn(examTypeLabel, 1);
            examTypeLabel.Style = (Style)GetStaticResource("DescriptionLabelStyle");
            // EndAndExpand pushes the exam type to the right edge of the second column, opposite
            // the curriculum text on the left.
            examTypeLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            detailGrid.Children.Add(examTypeLabel);

            detailFrame.Content = detailGrid;
            root.Children.Add(detailFrame);

            // Requirements and attachments
            var scrollView = new ScrollView
            {
                StyleId = "scrollview",
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Orientation = ScrollOrientation.Vertical
            };
            ((INameScope)nameScope).RegisterName("scrollview", scrollView);

            // This stack is the scroll view's only content. It holds the requirements label above
            // the attachment list.
            var contentStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand
            };

            var requirementsLabel = new Label();
            requirementsLabel.SetBinding(Label.TextProperty, "ExamRequirements");
            requirementsLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            requirementsLabel.Margin = new Thickness(20, 20, 20, 0);
            requirementsLabel.TextColor = (Color)GetStaticResource("TextColor");
            // Both the text and the visibility come from ExamRequirements. Visibility passes
            // through the "visiblityConverter" resource, so the label can be hidden depending on
            // that value.
            requirementsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ExamRequirements", converter: (IValueConverter)GetStaticResource("visiblityConverter")));
            requirementsLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            contentStack.Children.Add(requirementsLabel);

            // RecycleElementAndDataTemplate reuses cells when rows scroll out of view.
            // HasUnevenRows lets each attachment row take its own height.
            var attachmentListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
            {
                HasUnevenRows = true,
                BackgroundColor = (Color)GetStaticResource("ListViewBackgroundColor"),
                Margin = new Thickness(20, 0, 20, 0)
            };
            // The row the user selects is written back to SelectedAttachment on the inherited
            // binding context.
            attachmentListView.SetBinding(ListView.SelectedItemProperty, "SelectedAttachment");
            attachmentListView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            // The path "BindingContext.AttachmentList" with source set to the page reads the list
            // from the page's own context. This holds even if the list's inherited context
            // differs. The mode is TwoWay.
            attachmentListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("BindingContext.AttachmentList", BindingMode.TwoWay, source: this));
            attachmentListView.SeparatorVisibility = SeparatorVisibility.None;
            // HeightRequest comes from ListViewHeight on the page's context, so the list's height
            // inside the scroll content follows that value rather than being left to the list.
            attachmentListView.SetBinding(VisualElement.HeightRequestProperty, new Binding("BindingContext.ListViewHeight", source: this));
            // Each attachment row is built from the template returned by
            // CreateAttachmentItemTemplate.
            attachmentListView.ItemTemplate = CreateAttachmentItemTemplate();
            contentStack.Children.Add(attachmentListView);

            scrollView.Content = contentStack;
            root.Children.Add(scrollView);

            return root;
        }

        /// <summary>
        /// Looks up a resource key, first in the page's Resources and then in the application's
        /// Resources. A key defined in both places therefore resolves to the page's value.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            // The null-conditional guards against a missing Application.Current as well as a
            // missing dictionary.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            // A key found in neither dictionary yields null. The casts at the call sites target
            // reference types (Style, Color, IValueConverter), so they pass null on without
            // throwing.
            return null;
        }
    }
}
