using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The school's colours, bound by every page as Settings.ThemeColor and Settings.BgColor.
    /// </summary>
    public class ThemeSettings : BindableViewBase
    {
        Color _themeColor = Color.FromHex("#1565C0");
        public Color ThemeColor
        {
            get => _themeColor;
            set => this.RaiseAndSetIfChanged(ref _themeColor, value);
        }

        Color _bgColor = Color.White;
        public Color BgColor
        {
            get => _bgColor;
            set => this.RaiseAndSetIfChanged(ref _bgColor, value);
        }
    }
}
