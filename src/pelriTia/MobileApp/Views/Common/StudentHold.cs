namespace pelriTia.MobileApp.Views.Common
{
    /// <summary>A hold on a student's standing (the items of StudentStandingRM.Holds).</summary>
    public class StudentHold
    {
    }
}
