namespace pelriTia.Portal.ViewModels
{
    /// <summary>A book that a child can reserve; IsChecked is the parent's choice.</summary>
    public class StudentBookView
    {
        public string BookId { get; set; }
        public string Title { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public bool IsQuantityEditable { get; set; }
        public bool IsChecked { get; set; }
    }
}
