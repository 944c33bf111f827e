/*
 * Three WPF value converters for bindings: two map a boolean to Visibility, and one loads a bitmap
 * from a path relative to the working directory. None of them converts a value back to its source.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.IO;

namespace Solbetia.Configuration.Converters
{
    class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With the converter parameter "ShowHide", false maps to Hidden, which keeps the
            // element's layout space; otherwise false maps to Collapsed, which frees it. A
            // non-bool value throws at the cast.
            if ((parameter != null) && (parameter.Equals("ShowHide")))
                return (bool)value ? Visibility.Visible : Visibility.Hidden;
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class VisibilityBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null source shows the element.
            if (value == null)
                return Visibility.Visible;
            return (bool)value ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    class UriToBitmapImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BitmapImage target = new BitmapImage();
            try
            {
                string path = value.ToString();
                // The path is joined to the process's current directory, so the result depends on
                // the working directory at the time of conversion.
                string fullUri = string.Format("{0}{1}{2}", Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar, path);
                target.BeginInit();
                // OnLoad reads the whole image during EndInit so the file is not kept open, and
                // IgnoreImageCache makes a replaced file at the same path load fresh.
                target.CacheOption = BitmapCacheOption.OnLoad;
                target.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                target.UriSource = new Uri(fullUri, UriKind.Absolute);
                target.EndInit();
            }
            catch
            {
                // Any failure, such as a null value or a missing file, yields null.
                target = null;
            }

            return target;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
