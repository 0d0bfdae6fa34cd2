using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// The portal's answer for the registration page: the family's children this year, their
    /// next-year registrations and the new children, and what the page shows of fees.
    /// </summary>
    public class RegistrationPageView
    {
        public bool ShowRegistrationFees { get; set; }
        public bool ShowTransportationDeposit { get; set; }
        public string RegistrationInstructions { get; set; }
        public List<RegistrationExistingStudentView> ExistingStudents { get; set; }
        public List<RegistrationNewStudentView> NextYearStudents { get; set; }
        public List<RegistrationNewStudentView> NewStudents { get; set; }
    }
}
