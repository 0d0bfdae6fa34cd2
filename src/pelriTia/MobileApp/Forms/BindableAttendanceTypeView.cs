using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>An attendance type (present, absent, late ...) as the portal lists it, with its colour.</summary>
    public class BindableAttendanceTypeView : BindableViewBase
    {
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string ColorCode { get; set; }
        public Color ItemColor => string.IsNullOrEmpty(ColorCode) ? Color.Gray : Color.FromHex(ColorCode);
    }
}
