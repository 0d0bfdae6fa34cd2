namespace pelriTia.MobileApp.Forms
{
    /// <summary>How a mark is entered: with UseTextBox as a number, else as a letter.</summary>
    public class MarksEntryModel
    {
        public bool UseTextBox { get; set; }
    }
}
