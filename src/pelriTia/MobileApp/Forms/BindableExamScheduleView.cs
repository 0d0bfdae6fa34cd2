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
    }
}
