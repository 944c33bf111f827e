/*
 * Returns Hidden, which unlike Collapsed keeps the element's layout space, for a null, empty or
 * non-string value, and Visible otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CcwServices.Converters
{
    public class PartNumberVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (String.IsNullOrEmpty(value as String))
                return Visibility.Hidden;
            else
                return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
