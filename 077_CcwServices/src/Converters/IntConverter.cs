/*
 * Turns a bound value into an int by parsing its text, and returns 12 when the value is null or
 * its text is empty. ConvertBack returns the value's text.
 */
using System;
using System.Windows.Data;

namespace CcwServices.Converters
{
    /// <summary>
    /// It converts String to integer.
    /// </summary>
    class IntConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return 12;

            string fontsize = value.ToString();
            if (string.IsNullOrEmpty(fontsize))
                return 12;

            // int.Parse uses the current culture rather than the culture argument, and throws on
            // text such as "12.5" or "abc".
            return int.Parse(fontsize);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }
    }
}
