/*
 * Page code that fills two list views from the view model and moves the message editor's view to
 * its end. The constructor sets the attachment item template, then registers bindings inside
 * WhenActivated, so each binding is disposed when the page deactivates. Every time the page
 * appears, ScrollEditorToEnd waits for the HTML editor to start and then injects JavaScript that
 * enlarges the document and scrolls to its bottom.
 */
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationDetails : ContentPageBase<Forms.CommunicationDetailsForm>
    {
        public CommunicationDetails()
        {
            InitializeComponent();
            // The template is assigned before the bindings are set up, so items supplied through
            // ItemsSource are rendered with it.
            AttachmentListView.ItemTemplate = CreateAttachmentTemplate();

            this.WhenActivated(d =>
            {
                // Bind is two-way, so the list view's ItemsSource and the view model's Attachments
                // stay in step; the receivers list below is only read from the view model.
                d(this.Bind(this.ViewModel,
                    vm => vm.Attachments,
                    v => v.AttachmentListView.ItemsSource));

                d(this.OneWayBind(this.ViewModel,
                    vm => vm.ReceiverStatusList,
                    v => v.ReceiversListView.ItemsSource));
            });
        }

        public CommunicationDetails(bool isBBB)
        {
            
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on each appearance, not just the first, so returning to the page scrolls the
            // editor again.
            ScrollEditorToEnd();
        }

        private void ScrollEditorToEnd()
        {
            if (MessageTextEditor == null)
                return;
            
            // Scripts run only after StartEditorAsync finishes. The continuation first sets the
            // body height, waits, then runs the scroll script. That script deletes any earlier
            // marker div before appending a new one, so repeated appearances leave a single
            // marker.
            MessageTextEditor.HtmlEditorInstance.StartEditorAsync().ContinueWith(async (task) =>
            {
                // Increase height initially to accommodate more content
                await MessageTextEditor.HtmlEditorInstance.EvaluateJavaScriptAsync(@"
                document.body.style.height = '3000px'; // Large initial height
                document.body.style.overflow = 'auto';
                document.documentElement.style.height = '3000px';
            ");
                await Task.Delay(300); // Short delay to allow rendering
            
                // Then scroll to bottom
                await MessageTextEditor.HtmlEditorInstance.EvaluateJavaScriptAsync(@"
                // Try multiple scrolling methods
                window.scrollTo(0, 0);  // Header
                window.scrollTo(0, 3000); // Force scroll to large value
                window.scroll(0, document.body.scrollHeight + 1000);
                document.body.scrollTop = document.body.scrollHeight;
                document.documentElement.scrollTop = document.documentElement.scrollHeight;
                
                // Create a div at the bottom and scroll to it
                var existingMarker = document.getElementById('scroll-to-end-marker');
                if (existingMarker) {
                    existingMarker.remove();
                }
                
                var endMarker = document.createElement('div');
                endMarker.id = 'scroll-to-end-marker';
                endMarker.style.height = '1px';
                endMarker.style.width = '100%';
                document.body.appendChild(endMarker);
                endMarker.scrollIntoView();
                
                // Try one more approach
                setTimeout(function() {
                    var endElement = document.getElementById('scroll-to-end-marker');
                    if (endElement) endElement.scrollIntoView();
                    
                    // Final attempt
                    window.scrollTo(0, document.body.scrollHeight + 1000);
                }, 100);
            ");
            });
        }
    }
}
