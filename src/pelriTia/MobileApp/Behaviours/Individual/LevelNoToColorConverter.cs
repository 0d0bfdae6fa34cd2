/*
 * Picks a text colour for an item from its level number. The match is on the value's string form,
 * so the int 2 and the string "2" give the same colour.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class LevelNoToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var stringColor = string.Empty;
            if (value != null)
            {
                // Levels 1, 2 and 3 each have their own fixed hex colour. Any other text, such as
                // "4" or "01", leaves stringColor empty.
                switch (value.ToString())
                {
                    case "1":
                        stringColor = "#006699";
                        break;
                    case "2":
                        stringColor = "#993366";
                        break;
                    case "3":
                        stringColor = "#006600";
                        break;
                }
            }
            // Levels outside 1 to 3 and null keep the label's default colour.
            return string.IsNullOrEmpty(stringColor) ? Color.Default : Color.FromHex(stringColor);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }

}
