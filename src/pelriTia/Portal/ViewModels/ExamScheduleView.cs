using System;
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class ExamScheduleView
    {
        public List<ExamFiles> AttachmentsArray { get; set; }
    }
}
