/*
 * Holds one calendar event or day for binding: its text fields, category name and colour, date
 * period, attachments and links, an expand state with its arrow image, a date with display text,
 * and that day's agenda items. Most properties are stored and raised through RaiseAndSetIfChanged,
 * but the two counts are computed from their lists on each read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ReactiveUI;
using pelriTia.Common.ViewModels;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// An event or holiday as the events list and its detail page show it.
    /// </summary>
    public class BindableCalendarView : BindableViewBase
    {
        string _eventName;
        public string EventName
        {
            get => _eventName;
            set => this.RaiseAndSetIfChanged(ref _eventName, value);
        }

        string _eventDescription;
        public string EventDescription
        {
            get => _eventDescription;
            set => this.RaiseAndSetIfChanged(ref _eventDescription, value);
        }

        string _eventBrief;
        public string EventBrief
        {
            get => _eventBrief;
            set => this.RaiseAndSetIfChanged(ref _eventBrief, value);
        }

        string _eventText;
        public string EventText
        {
            get => _eventText;
            set => this.RaiseAndSetIfChanged(ref _eventText, value);
        }

        string _eventCategoryName;
        public string EventCategoryName
        {
            get => _eventCategoryName;
            set => this.RaiseAndSetIfChanged(ref _eventCategoryName, value);
        }

        string _eventCategoryColor;
        public string EventCategoryColor
        {
            get => _eventCategoryColor;
            set => this.RaiseAndSetIfChanged(ref _eventCategoryColor, value);
        }

        string _eventDatePeriod;
        public string EventDatePeriod
        {
            get => _eventDatePeriod;
            set => this.RaiseAndSetIfChanged(ref _eventDatePeriod, value);
        }

        /// <summary>
        /// Typed as IList, so the property itself promises no change events for items. This
        /// property notifies only when a new list is assigned.
        /// </summary>
        IList<BindableAttachmentFileView> _attachmentList;
        public IList<BindableAttachmentFileView> AttachmentList
        {
            get => _attachmentList;
            set => this.RaiseAndSetIfChanged(ref _attachmentList, value);
        }

        IList<WebsiteLinkView> _websiteLinks;
        public IList<WebsiteLinkView> WebsiteLinks
        {
            get => _websiteLinks;
            set => this.RaiseAndSetIfChanged(ref _websiteLinks, value);
        }

        /// <summary>
        /// Null counts as 0. No change notification is raised for this count when AttachmentList is
        /// replaced, so a bound count can show an old value, such as 0 after a list of 2 files is
        /// assigned.
        /// </summary>
        public int AttachmentCount => AttachmentList?.Count ?? 0;

        /// <summary>
        /// Works the same way as AttachmentCount, over WebsiteLinks.
        /// </summary>
        public int WebsiteLinksCount => WebsiteLinks?.Count ?? 0;

        bool _detailsVisibility;
        /// <summary>Whether the list shows the event's details under its name.</summary>
        public bool DetailsVisibility
        {
            get => _detailsVisibility;
            set => this.RaiseAndSetIfChanged(ref _detailsVisibility, value);
        }

        /// <summary>
        /// Starts as the down arrow image. Nothing here switches it when DetailsVisibility changes,
        /// so the two must be set together.
        /// </summary>
        string _arrowImageSource = "down_arrow.png";
        public string ArrowImageSource
        {
            get => _arrowImageSource;
            set => this.RaiseAndSetIfChanged(ref _arrowImageSource, value);
        }

        DateTime _date;
        public DateTime Date
        {
            get => _date;
            set => this.RaiseAndSetIfChanged(ref _date, value);
        }

        /// <summary>
        /// The display text is stored separately from Date and is not derived from it.
        /// </summary>
        string _displayDate;
        public string DisplayDate
        {
            get => _displayDate;
            set => this.RaiseAndSetIfChanged(ref _displayDate, value);
        }

        ObservableCollection<BindableAgendaView> _eventsInAday;
        public ObservableCollection<BindableAgendaView> EventsInAday
        {
            get => _eventsInAday;
            set => this.RaiseAndSetIfChanged(ref _eventsInAday, value);
        }
    }
}
