namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A registration for the next year: a child of the family going up a grade, or a new child,
    /// with the next grade and its fees.
    /// </summary>
    public class RegistrationNewStudentView : RegistrationExistingStudentView
    {
        public string NextGradeName { get; set; }
        public decimal FeesAmount { get; set; }
    }
}
