// Stand-in for WPF's System.Windows.Data.IValueConverter (PresentationFramework) under Mono: the converter
// contract model classes take (099's runtime models), so that code runs under Mono in the tests.
using System.Globalization;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
