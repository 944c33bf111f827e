/*
 * Maps true to Collapsed and false to Visible, and maps back again; values or target types of any
 * other kind throw.
 */
namespace Solbetia.Foundation.WPF.Core.Converters
{
    using Solbetia.Foundation.WPF.Core.Converters;
    using System.Windows;
    using System;
    using System.Windows.Data;
    using System.Globalization;

    /// <summary>
    /// Inverse of BooleanToVisibilityConverter
    /// </summary>       
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class InverseBooleanToVisibilityConverter : ValueConverterExtension
    {
        protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null fails this check and throws, so the source must always supply a real boolean.
            if (!(value is bool))
            {
                throw (new ArgumentException("Value must be of type Boolean."));
            }

            if (targetType != typeof(Visibility))
            {
                throw new InvalidOperationException("The target must be of type Visibility");
            }

            return (bool)value ? Visibility.Collapsed : Visibility.Visible;
        }

        protected override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Visibility))
            {
                throw (new ArgumentException("Value must be of type Visibility."));
            }

            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be of type Boolean");
            }

            // Only Visible maps back to false; both Hidden and Collapsed map back to true.
            return (Visibility)value == Visibility.Visible ? false : true;
        }


    }
}
