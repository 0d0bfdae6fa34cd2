namespace pelriTia.Portal.ViewModels
{
    /// <summary>An incident or ailment of a child in the portal's medical records.</summary>
    public class MedicalIncidentView
    {
        public string MedicalIncidentGroupName { get; set; }
        public string MedicalIncidentTypeName { get; set; }
        public string IncidentDetails { get; set; }
        public string IncidentDate { get; set; }
        public string PrimaryActionTitle { get; set; }
        public string IncidentComments { get; set; }
    }
}
