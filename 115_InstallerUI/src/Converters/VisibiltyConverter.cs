/*
 * Maps a bool binding value to Visible (true) or Collapsed (false); binding back is not supported,
 * so use it one way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace InstallerUI.Converters
{
    class VisibiltyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value throws here.
            if ((bool)value)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
