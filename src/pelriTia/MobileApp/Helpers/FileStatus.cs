namespace pelriTia.MobileApp.Helpers
{
    /// <summary>Where an attachment stands: on the portal, on its way, or on the device.</summary>
    public enum FileStatus
    {
        Downloadable,
        Downloading,
        Downloaded
    }
}
