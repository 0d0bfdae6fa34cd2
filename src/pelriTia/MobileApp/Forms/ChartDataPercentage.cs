using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A legend entry under the attendance chart: a type's colour, name and share of the days.</summary>
    public class ChartDataPercentage
    {
        public Color color { get; set; }
        public string name { get; set; }
        public double CountPercentage { get; set; }
    }
}
