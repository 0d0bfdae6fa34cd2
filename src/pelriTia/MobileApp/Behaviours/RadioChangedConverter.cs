namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>A radio button's CheckedChanged: its new state, as for a check box.</summary>
    public class RadioChangedConverter : CheckedChangedConverter
    {
    }
}
