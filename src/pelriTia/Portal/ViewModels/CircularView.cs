/*
 * A circular sent to parents: its title, body text, optional date, attachments and links, with
 * read-only helpers for display.
 */
using System;
using System.Collections.Generic;
using pelriTia.Common.ViewModels;

namespace pelriTia.Portal.ViewModels
{
    public class CircularView
    {
        public string CircularTitle { get; set; }
        public string CircularData { get; set; }
        public DateTime? CircularDate { get; set; }
        public List<AttachmentFileView> AttachmentList { get; set; }
        public List<WebsiteLinkView> WebsiteLinks { get; set; }

        /// <summary>
        /// Gives the title under the name MessageTitle, which CustomAlertView also exposes.
        /// </summary>
        public string MessageTitle => CircularTitle;
        /// <summary>
        /// Null when CircularDate has no value; otherwise day, abbreviated month name and
        /// four-digit year.
        /// </summary>
        public string FormattedCircularDate => CircularDate?.ToString("dd MMM yyyy");
        /// <summary>
        /// Zero when AttachmentList is null, so callers need no null check.
        /// </summary>
        public int AttachmentCount => AttachmentList?.Count ?? 0;
    }
}
