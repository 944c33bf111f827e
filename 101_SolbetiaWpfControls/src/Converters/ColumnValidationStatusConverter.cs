/*
 * Turns a ValidationStatus into display text: Valid gives "Valid", NotValid gives "Not Valid", and
 * Unknown or any non-ValidationStatus value gives an empty string. ConvertBack performs that
 * identical mapping in the same direction.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Windows.Data;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Converters
{
    public class ColumnValidationStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(!(value is ValidationStatus))
                return String.Empty;

            switch ((ValidationStatus)value)
            {
                case ValidationStatus.Valid:
                    return "Valid";
                case ValidationStatus.NotValid:
                    return "Not Valid";
                case ValidationStatus.Unknown:
                    // Unknown breaks out of the switch and reaches the empty-string return below.
                    break;
                // Covers numbers cast to the enum that match none of its three members, for
                // example (ValidationStatus)5, which shows "Not Valid".
                default:
                    return "Not Valid";
            }
            return String.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ValidationStatus))
                return String.Empty;

            switch ((ValidationStatus)value)
            {
                case ValidationStatus.Valid:
                    return "Valid";
                case ValidationStatus.NotValid:
                    return "Not Valid";
                case ValidationStatus.Unknown:
                    break;
                default:
                    return "Not Valid";
            }
            return String.Empty;
        }
    }
}
