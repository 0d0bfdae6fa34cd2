namespace pelriTia.MobileApp.Helpers
{
    /// <summary>Where an attachment is: on the portal, on its way, or on the phone.</summary>
    public enum FileStatus
    {
        Downloadable,
        Downloading,
        Downloaded
    }
}
