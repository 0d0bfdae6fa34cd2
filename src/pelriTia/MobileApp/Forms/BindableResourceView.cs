/*
 * Holds one resource's data for an expandable list row. Stored values go through
 * RaiseAndSetIfChanged. Date and IsCourseVisible are computed on each read, while the setters of
 * ResourceDate and CurriculumName notify only themselves. The expanded state is two independent
 * properties, DescriptionVisibility and ArrowImageSource, and nothing here links them, so a caller
 * switches both. A new row starts collapsed with the down arrow.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// A resource as the portal lists it: its title, description, date, course, author and
    /// attachments; the parent's list shows the details of a tapped resource only.
    /// </summary>
    public class BindableResourceView : BindableViewBase
    {
        int _resourceId;
        public int ResourceId
        {
            get => _resourceId;
            set => this.RaiseAndSetIfChanged(ref _resourceId, value);
        }

        string _title;
        public string Title
        {
            get => _title;
            set => this.RaiseAndSetIfChanged(ref _title, value);
        }

        string _data;
        public string Data
        {
            get => _data;
            set => this.RaiseAndSetIfChanged(ref _data, value);
        }

        /// <summary>
        /// Not nullable, so an unset date is DateTime's minimum rather than null, and it still
        /// formats.
        /// </summary>
        DateTime _resourceDate;
        public DateTime ResourceDate
        {
            get => _resourceDate;
            set => this.RaiseAndSetIfChanged(ref _resourceDate, value);
        }

        /// <summary>
        /// Gives a two-digit day, the abbreviated month name and a four-digit year in the current
        /// culture, the same pattern the complaint date uses.
        /// </summary>
        public string Date => ResourceDate.ToString("dd MMM yyyy");

        string _userName;
        public string UserName
        {
            get => _userName;
            set => this.RaiseAndSetIfChanged(ref _userName, value);
        }

        string _curriculumId;
        public string CurriculumId
        {
            get => _curriculumId;
            set => this.RaiseAndSetIfChanged(ref _curriculumId, value);
        }

        string _curriculumName;
        public string CurriculumName
        {
            get => _curriculumName;
            set => this.RaiseAndSetIfChanged(ref _curriculumName, value);
        }

        /// <summary>
        /// The course line shows only when CurriculumName has text; null or empty hides it.
        /// </summary>
        public bool IsCourseVisible => !string.IsNullOrEmpty(CurriculumName);

        string _termId;
        public string TermId
        {
            get => _termId;
            set => this.RaiseAndSetIfChanged(ref _termId, value);
        }

        string _status;
        public string Status
        {
            get => _status;
            set => this.RaiseAndSetIfChanged(ref _status, value);
        }

        /// <summary>
        /// Starts empty, so a resource with no files binds an empty list; only assigning a new list
        /// raises a notice.
        /// </summary>
        List<BindableResourceAttachmentView> _attachmentFileList = new List<BindableResourceAttachmentView>();
        public List<BindableResourceAttachmentView> AttachmentFileList
        {
            get => _attachmentFileList;
            set => this.RaiseAndSetIfChanged(ref _attachmentFileList, value);
        }

        string _arrowImageSource = "down_arrow.png";
        public string ArrowImageSource
        {
            get => _arrowImageSource;
            set => this.RaiseAndSetIfChanged(ref _arrowImageSource, value);
        }

        bool _descriptionVisibility;
        public bool DescriptionVisibility
        {
            get => _descriptionVisibility;
            set => this.RaiseAndSetIfChanged(ref _descriptionVisibility, value);
        }
    }
}
