using System;
using System.Globalization;

namespace pelriTia.Common.Helpers.Extensions
{
    public static class DateExtensions
    {
        /// <summary>The date as the portal's date fields take it (2026-12-21).</summary>
        public static string ToPickerDateFormatted(this DateTime value)
        {
            return value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>The date and time the text holds (a time alone is today at that time).</summary>
        public static DateTime ToDateTime(this string value)
        {
            return DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The date a bound value holds: a date as it is, else its text read as a date.</summary>
        public static DateTime ToDateTime(this object value)
        {
            return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }
    }
}
