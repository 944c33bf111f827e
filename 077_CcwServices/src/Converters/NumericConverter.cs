/*
 * Holds two one-way converters. NumericConverter unboxes a bound value to int.
 * ColumnTemplateVisibiltyConverter collapses columns whose name is empty, "collapseAllColumn" or
 * "Part_Number". ConvertBack returns null in both.
 */
using System;
using System.Windows.Data;

namespace CcwServices.Converters
{
    public class NumericConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws for null and for any value that is not a boxed int,
            // including a boxed long or a string.
            return (int)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }


    public class ColumnTemplateVisibiltyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string st = value as string;

            // A non-string value becomes null through "as" and is therefore collapsed.
            if (string.IsNullOrEmpty(st) || st == "collapseAllColumn" || st == "Part_Number")
                return System.Windows.Visibility.Collapsed;

            return System.Windows.Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
