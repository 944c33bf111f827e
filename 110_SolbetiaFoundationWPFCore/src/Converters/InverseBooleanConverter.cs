/*
 * Negates a boolean in both directions. Non-boolean values throw ArgumentException, and any target
 * type other than bool throws InvalidOperationException. Because typeof(bool?) differs from
 * typeof(bool), binding to a nullable boolean property throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace Solbetia.Foundation.WPF.Core.Converters
{
    /// <summary>
    /// Inverse of a boolean
    /// </summary>       
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : ValueConverterExtension
    {
        protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value fails this check, so an unset source throws instead of being converted.
            if (!(value is bool))
            {
                throw (new ArgumentException("Value must be of type Boolean."));
            }

            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be a Boolean");
            }

            return !(bool)value;
        }

        protected override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool))
            {
                throw (new ArgumentException("Value must be of type Boolean."));
            }

            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be a Boolean");
            }

            return !(bool)value;
        }
    }
}
