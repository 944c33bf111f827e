/*
 * Shows a Country by its CountryName, and shows an empty string for null or any non-Country value.
 * ConvertBack applies the same mapping, so it returns the name string rather than a Country
 * object.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Converters
{
    public class ColumnCountryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var country = value as Country;
            return country != null ? country.CountryName : "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var country = value as Country;
            return country != null ? country.CountryName : "";
        }
    }
} 
