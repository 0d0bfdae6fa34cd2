namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A child of the family on the registration page: this year's class and fees, the
    /// transportation deposit and the re-registration choice, and whether it is paid.
    /// </summary>
    public class RegistrationExistingStudentView
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string GradeName { get; set; }
        public decimal CurrentYearFeesAmount { get; set; }
        public string TransportationFeeMessage { get; set; }
        public decimal TransportationFees { get; set; }
        public bool IsTransportationSelected { get; set; }
        public string ReRegistrationMessage { get; set; }
        public bool IsReRegistered { get; set; }
        public bool IsPaid { get; set; }
        public string ReceiptNumber { get; set; }
    }
}
