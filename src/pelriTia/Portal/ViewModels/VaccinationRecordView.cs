namespace pelriTia.Portal.ViewModels
{
    /// <summary>A vaccination of a child in the portal's medical records.</summary>
    public class VaccinationRecordView
    {
        public string VaccinationPeriodName { get; set; }
        public string VaccineName { get; set; }
        public string Dosage { get; set; }
        public string DueDate { get; set; }
        public string VaccinationDate { get; set; }
        public string IsExempted { get; set; }
        public string Comments { get; set; }
    }
}
