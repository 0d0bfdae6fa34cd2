/*
 * Steps through the exams of ExamScheduleList one at a time: SelectedPosition is the single input,
 * and setting it derives the shown exam's files, the list height and whether Previous and Next
 * show. The two commands move the position by one. Every replacement of ExamScheduleList,
 * including the one a load makes, puts the position back at 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The selected child's exams one at a time, with Previous and Next, each with its details
    /// and files.
    /// </summary>
    public class ExamDetailForm : ExamForm
    {
        #region Variable(s)

        int _selectedPosition;
        bool _isPreviousVisible;
        bool _isNextVisible;
        IList<BindableAttachmentFileView> _attachmentList;
        int _listViewHeight;

        #endregion Variable(s)

        #region Command(s)

        public ICommand PreviousClickCommand { get; set; }

        public ICommand NextClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        /// <summary>The exam shown; its files become AttachmentList.</summary>
        public int SelectedPosition
        {
            get => _selectedPosition;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedPosition, value);
                // A position at or past the end gives no exam, so AttachmentList becomes null and
                // ListViewHeight 0. An empty schedule at position 0 lands here.
                var exam = value < ExamScheduleList.Count ? ExamScheduleList[value] : null;
                AttachmentList = exam?.AttachmentsArray;
                ListViewHeight = exam?.ListViewHeight ?? 0;
                // With 3 exams, position 0 hides Previous and shows Next, 1 shows both, and 2
                // shows Previous only. With no exams both stay hidden, since 0 < -1 is false.
                IsPreviousVisible = value > 0;
                IsNextVisible = value < ExamScheduleList.Count - 1;
            }
        }

        public bool IsPreviousVisible
        {
            get => _isPreviousVisible;
            set => this.RaiseAndSetIfChanged(ref _isPreviousVisible, value);
        }

        public bool IsNextVisible
        {
            get => _isNextVisible;
            set => this.RaiseAndSetIfChanged(ref _isNextVisible, value);
        }

        public IList<BindableAttachmentFileView> AttachmentList
        {
            get => _attachmentList;
            set => this.RaiseAndSetIfChanged(ref _attachmentList, value);
        }

        public int ListViewHeight
        {
            get => _listViewHeight;
            set => this.RaiseAndSetIfChanged(ref _listViewHeight, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public ExamDetailForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PreviousClickCommand = new Command(() => SelectedPosition--);
            NextClickCommand = new Command(() => SelectedPosition++);
            // WhenAnyValue also emits the current list on subscription, so this runs once at
            // construction too. It reacts to the property being replaced, not to items being added
            // or removed.
            this.WhenAnyValue(x => x.ExamScheduleList).Subscribe(_ => SelectedPosition = 0);
        }

        #endregion Constructor(s)
    }
}
