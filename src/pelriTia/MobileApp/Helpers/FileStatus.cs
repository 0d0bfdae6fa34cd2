namespace pelriTia.MobileApp.Helpers
{
    /// <summary>Where an attachment stands between the portal and the phone.</summary>
    public enum FileStatus
    {
        Downloadable,
        Downloading,
        Downloaded
    }
}
