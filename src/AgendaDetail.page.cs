/*
 * Builds the agenda page in code: the title, labels, attachment list and submissions button all
 * bind to properties of the page's binding context, inside a ScrollView.
 */
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>
    /// The page's layout, which has no XAML: the common header, the agenda, its attachments
    /// (rows from CreateAttachmentCell) and, for a teacher, the way to the submissions.
    /// </summary>
    public partial class AgendaDetail
    {
        private void InitializeComponent()
        {
            SetBinding(TitleProperty, new Binding("PageTitle"));
            var details = new StackLayout { Padding = new Thickness(15, 10) };
            details.Children.Add(new ContentView { ControlTemplate = (ControlTemplate)FindResource("BeamHeader") });
            details.Children.Add(BoundLabel("SelectedAgenda.Assignment", "TitleLabelStyle"));
            details.Children.Add(BoundLabel("SelectedAgenda.AgendaDate", "DescriptionLabelStyle", "{0:dddd, dd MMMM yyyy}"));
            details.Children.Add(BoundLabel("SelectedAgenda.TeacherName", "DescriptionLabelStyle"));
            details.Children.Add(BoundLabel("SelectedAgenda.AgendaBrief", "DescriptionLabelStyle"));

            var attachments = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(CreateAttachmentCell) };
            attachments.SetBinding(ListView.ItemsSourceProperty, "SelectedAgenda.AttachmentList");
            details.Children.Add(attachments);

            var submissions = new Button { Text = "View Submissions" };
            submissions.SetBinding(Button.CommandProperty, "ViewSubmissionsClickCommand");
            submissions.SetBinding(IsVisibleProperty, "IsViewSubmissionsVisible");
            details.Children.Add(submissions);

            Content = new ScrollView { Content = details };
        }

        /// <summary>
        /// Looks up the style by key and binds Text to the path; a format such as the long date
        /// pattern is applied to the bound value.
        /// </summary>
        private Label BoundLabel(string path, string style, string format = null)
        {
            var label = new Label { Style = (Style)FindResource(style) };
            label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
            return label;
        }
    }
}
