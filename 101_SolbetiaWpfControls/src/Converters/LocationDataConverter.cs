/*
 * Shows a LocationData as its GetFullDescription text. The result is an empty string when the
 * value isn't a LocationData or its Country is null, and ConvertBack always returns an empty
 * string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Solbetia.WpfControls.Model.LocationsConfiguration;

namespace Solbetia.WpfControls.Converters
{
    public class LocationDataConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var ldInfo = value as LocationData;
            if (ldInfo == null)
                return String.Empty;
            if (ldInfo.Country == null)
                return String.Empty;
            return ldInfo.GetFullDescription();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return String.Empty;
        }
    }
} 
