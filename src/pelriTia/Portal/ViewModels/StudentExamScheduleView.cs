using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A child's exams: the schedule, and the exam routine when the school has published it
    /// (ExamRoutineId and its file, QuestionPaper).
    /// </summary>
    public class StudentExamScheduleView
    {
        public int? ExamRoutineId { get; set; }
        public ExamFiles QuestionPaper { get; set; }
        public List<ExamScheduleView> ExamScheduleList { get; set; }
    }
}
