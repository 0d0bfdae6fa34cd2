/*
 * Code-behind for a Xamarin.Forms page over SendMessageForm: the constructor builds the XAML, sets
 * item templates for two lists, and lets a "SearchUnfocus" message clear focus from the search
 * box.
 */
using System;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendMessagePage : ContentPageBase<SendMessageForm>
    {
        public SendMessagePage()
        {
            // Must run first, because it creates listView, attachmentListView and beamSearchText;
            // touching them earlier would throw.
            InitializeComponent();
            listView.ItemTemplate = CreateFromListItemTemplate();
            attachmentListView.ItemTemplate = new DataTemplate(new AttachmentTemplateLoader { parentValues = new object[] { this } }.LoadDataTemplate);
            // Any string-typed "SearchUnfocus" message reaches this handler, whoever sends it.
            MessagingCenter.Subscribe<string>(this, "SearchUnfocus", (str) =>
            {
                beamSearchText.Unfocus();
            });
        }
    }
}
