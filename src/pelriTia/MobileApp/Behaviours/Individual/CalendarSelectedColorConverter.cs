using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Color = Microsoft.Maui.Graphics.Color;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    /// <summary>
    /// Text colour for a calendar cell: white when selected, grey otherwise, including null.
    /// </summary>
    public class CalendarSelectedColorConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(bool)value)
            {
                return Color.FromArgb("#707070");
            }
            return Microsoft.Maui.Graphics.Colors.White;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }

}
