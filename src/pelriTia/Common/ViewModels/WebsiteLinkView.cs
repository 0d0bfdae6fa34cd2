/*
 * A link's title and URL, both settable strings.
 */
namespace pelriTia.Common.ViewModels
{
    public class WebsiteLinkView
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }
}
