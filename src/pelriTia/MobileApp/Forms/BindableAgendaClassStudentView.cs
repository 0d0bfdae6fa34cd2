/*
 * Holds one student's entry in a class agenda for binding: the student, the class, whether and
 * when work was submitted, and any attached files. Every setter goes through RaiseAndSetIfChanged,
 * so bound views are notified only when a value actually changes.
 */
using System;
using System.Collections.ObjectModel;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaClassStudentView : BindableViewBase
    {
        int _studentId;
        public int StudentId
        {
            get => _studentId;
            set => this.RaiseAndSetIfChanged(ref _studentId, value);
        }

        string _studentName;
        public string StudentName
        {
            get => _studentName;
            set => this.RaiseAndSetIfChanged(ref _studentName, value);
        }

        string _className;
        public string ClassName
        {
            get => _className;
            set => this.RaiseAndSetIfChanged(ref _className, value);
        }

        bool _isSubmitted;
        public bool IsSubmitted
        {
            get => _isSubmitted;
            set => this.RaiseAndSetIfChanged(ref _isSubmitted, value);
        }

        /// <summary>
        /// Null until a date is set, and IsSubmitted is a separate flag that is not derived from
        /// this value.
        /// </summary>
        DateTime? _submittedDate;
        public DateTime? SubmittedDate
        {
            get => _submittedDate;
            set => this.RaiseAndSetIfChanged(ref _submittedDate, value);
        }

        ObservableCollection<BindableAttachmentFileView> _attachmentList;
        public ObservableCollection<BindableAttachmentFileView> AttachmentList
        {
            get => _attachmentList;
            set => this.RaiseAndSetIfChanged(ref _attachmentList, value);
        }
    }
}
