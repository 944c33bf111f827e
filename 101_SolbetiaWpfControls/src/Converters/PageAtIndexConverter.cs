using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace Solbetia.WpfControls.Converters
{
    /// <summary>
    /// The page of a paged list that a grid shows: values are the list of pages and the page index
    /// (a further value, such as the list's Count, only makes the binding run again when pages are
    /// rebuilt). An index outside the list gives null.
    /// </summary>
    public class PageAtIndexConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var pages = values.Length > 1 ? values[0] as IList : null;
            if (pages == null || !(values[1] is int))
                return null;
            int index = (int)values[1];
            return index >= 0 && index < pages.Count ? pages[index] : null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
