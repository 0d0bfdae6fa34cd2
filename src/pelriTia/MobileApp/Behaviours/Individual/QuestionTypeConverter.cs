using Microsoft.Maui.Controls;
using System;
using System.Globalization;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    /// <summary>
    /// True when the value's text matches the parameter, e.g. to show the control for one question
    /// type; null equals null.
    /// </summary>
    public class QuestionTypeConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() == parameter?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
