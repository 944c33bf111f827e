/*
 * WPF value converter that returns the negation of a bound boolean, so a control can bind to the
 * opposite of a bool property; converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace Launcher.Utils
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a bool target is accepted, and a non-bool or null value fails at the cast
            // below.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
