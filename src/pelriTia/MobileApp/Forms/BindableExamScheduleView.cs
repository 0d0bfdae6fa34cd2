/*
 * One exam in the exam schedule list: the exam's fields, its attached files and whether the row is
 * expanded. DetailsVisibility holds the expanded state and also announces ArrowImageSource, which
 * is derived from it, so a bound view swaps between the up and down arrow. ArrowImageSource,
 * ArrowImageSourceVisibility and ListViewHeight store nothing and are worked out from the stored
 * values on each read.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableExamScheduleView : BindableViewBase
    {
        List<BindableAttachmentFileView> _attachmentsArray;
        public List<BindableAttachmentFileView> AttachmentsArray
        {
            get => _attachmentsArray;
            set => this.RaiseAndSetIfChanged(ref _attachmentsArray, value);
        }

        public string ExamName { get; set; }
        public string Description { get; set; }
        public DateTime ExamDate { get; set; }
        public string ExamTime { get; set; }
        public string CurriculumName { get; set; }
        public string CurriculumShortName { get; set; }
        public bool IsElective { get; set; }
        public string SelectedExamType { get; set; }
        public string ExamRequirements { get; set; }

        BindableAttachmentFileView _selectedAttachment;
        public BindableAttachmentFileView SelectedAttachment
        {
            get => _selectedAttachment;
            set => this.RaiseAndSetIfChanged(ref _selectedAttachment, value);
        }

        /// <summary>Whether the row shows its details (requirements and files) under its header.</summary>
        bool _detailsVisibility;
        public bool DetailsVisibility
        {
            get => _detailsVisibility;
            set
            {
                // ArrowImageSource has no field of its own, so its change is raised here by hand
                // after the flag is stored; this happens on every set, even when the value is
                // unchanged.
                this.RaiseAndSetIfChanged(ref _detailsVisibility, value);
                this.RaisePropertyChanged(nameof(ArrowImageSource));
            }
        }

        /// <summary>
        /// An expanded row (true) shows up_arrow.png, and a collapsed row shows down_arrow.png.
        /// </summary>
        public string ArrowImageSource => DetailsVisibility ? "up_arrow.png" : "down_arrow.png";

        /// <summary>The arrow shows only on a row that has details to show.</summary>
        public bool ArrowImageSourceVisibility => !string.IsNullOrEmpty(ExamRequirements) || ListViewHeight > 0;

        /// <summary>The height of the file list: one 40-unit row for each file.</summary>
        public int ListViewHeight => (AttachmentsArray?.Count ?? 0) * 40;
    }
}
