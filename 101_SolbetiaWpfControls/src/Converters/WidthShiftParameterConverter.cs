/*
 * Shifts a width by 450. Convert subtracts 450 from a non-zero double (800 becomes 350) and
 * returns zero or non-double values unchanged. ConvertBack adds 450 only when the binding
 * parameter is a double.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Solbetia.WpfControls.Converters
{
    public class WidthShiftParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is double))
                return value;
            if ((double)value == 0)
                return value;
            return (double)value - 450;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(parameter is double))
                return value;

            // The unboxing cast requires value itself to be a boxed double.
            return (double) value + 450;
        }
    }
} 
