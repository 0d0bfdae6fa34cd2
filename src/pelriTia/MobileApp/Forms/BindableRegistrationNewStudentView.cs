namespace pelriTia.MobileApp.Forms
{
    /// <summary>A next-year or new registration's card: a child's card with the next grade and its fees.</summary>
    public class BindableRegistrationNewStudentView : BindableRegistrationExistingStudentView
    {
        public string NextGradeName { get; set; }
        public decimal FeesAmount { get; set; }
    }
}
