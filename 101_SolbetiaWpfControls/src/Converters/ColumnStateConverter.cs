/*
 * Shows a State by its StateName, and shows an empty string for null or any non-State value.
 * ConvertBack applies the same mapping, returning text rather than a State.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Converters
{
    public class ColumnStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var state = value as State;
            return state != null ? state.StateName : "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var state = value as State;
            return state != null ? state.StateName : "";
        }
    }
}
