namespace pelriTia.MobileApp.Forms
{
    /// <summary>A form that keeps its data on the phone before the app leaves it.</summary>
    public interface IMobileForm
    {
        void SaveFormCache();
    }
}
