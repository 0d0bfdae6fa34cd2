/*
 * One exam in a child's schedule: name and description, the date with the time kept separately as
 * text, the course and its short name, whether it is elective, the exam type, requirements and
 * attached files.
 */
using System;
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class ExamScheduleView
    {
        public string ExamName { get; set; }
        public string Description { get; set; }
        public DateTime ExamDate { get; set; }
        public string ExamTime { get; set; }
        public string CurriculumName { get; set; }
        public string CurriculumShortName { get; set; }
        public bool IsElective { get; set; }
        public string SelectedExamType { get; set; }
        public string ExamRequirements { get; set; }
        public List<ExamFiles> AttachmentsArray { get; set; }
    }
}
