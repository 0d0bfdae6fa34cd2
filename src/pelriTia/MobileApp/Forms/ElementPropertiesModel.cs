namespace pelriTia.MobileApp.Forms
{
    /// <summary>The range of marks that a course or element is marked in.</summary>
    public class ElementPropertiesModel
    {
        public decimal LowerBound { get; set; }
        public decimal HigherBound { get; set; }
    }
}
