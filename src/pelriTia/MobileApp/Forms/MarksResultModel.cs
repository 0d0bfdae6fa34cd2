namespace pelriTia.MobileApp.Forms
{
    /// <summary>A result as the marks rows show it: a number (or an effort's text) and a letter.</summary>
    public class MarksResultModel
    {
        public object Result { get; set; }
        public string Letter { get; set; }
    }
}
