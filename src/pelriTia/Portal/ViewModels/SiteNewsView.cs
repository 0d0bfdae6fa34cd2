/*
 * A news item of the school site: title, HTML body, image URL, optional date, one attachment and
 * links, with helpers that give plain text and a formatted date for display.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pelriTia.Common.ViewModels;

namespace pelriTia.Portal.ViewModels
{
    public class SiteNewsView
    {
        public string NewsTitle { get; set; }
        public string NewsData { get; set; }
        public string NewsImageUrl { get; set; }
        public DateTime? NewsDate { get; set; }
        public AttachmentFileView Attachment { get; set; }
        public List<WebsiteLinkView> WebsiteLinks { get; set; }

        /// <summary>The news text without its HTML tags, for the list.</summary>
        public string NewsDataString => Regex.Replace(NewsData ?? string.Empty, "<[^>]*>", string.Empty);
        /// <summary>
        /// Null when NewsDate has no value; otherwise day, abbreviated month name and four-digit
        /// year.
        /// </summary>
        public string FormattedDueDateTime => NewsDate?.ToString("dd MMM yyyy");
    }
}
