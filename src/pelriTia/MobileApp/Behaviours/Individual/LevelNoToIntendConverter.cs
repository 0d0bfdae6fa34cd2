/*
 * Indents an item by its level number through a left margin of 20 units for each level below the
 * first. Level 1 gives 0, level 2 gives 20 and level 3 gives 40, with the other three sides always
 * 0.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class LevelNoToIntendConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The implicit conversion from 0 gives an all-zero Thickness. Null and levels outside
            // 1 to 3 keep that value.
            Thickness margin = 0;
            if (value != null)
            {
                // The match is on ToString, so numeric and string levels behave alike.
                switch (value.ToString())
                {
                    case "1":
                        margin = new Thickness(0, 0, 0, 0);
                        break;
                    case "2":
                        margin = new Thickness(20, 0, 0, 0);
                        break;
                    case "3":
                        margin = new Thickness(40, 0, 0, 0);
                        break;
                }
            }
            return margin;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }

}
