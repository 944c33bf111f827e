/*
 * Computes the width left for the last column of a ListView's GridView by subtracting the other
 * columns' widths from the list's ActualWidth.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Solbetia.WpfControls.Converters
{
    public class ListViewWidthConverter : IValueConverter
    {
        public object Convert(object o, Type type, object parameter, CultureInfo culture)
        {
            var listView = o as ListView;
            var gridView = listView?.View as GridView;
            double columnWidthSum = 0;
            // Stops before the last column, and auto-sized columns report NaN and are left out.
            // Example: ActualWidth 500 with widths 100, NaN and 150 gives 250.
            for (var i = 0; i < gridView.Columns.Count - 1; i++)
            {
                if (!double.IsNaN(gridView.Columns[i].Width))
                    columnWidthSum += gridView.Columns[i].Width;
            }
            return listView.ActualWidth - columnWidthSum;
        }

        public object ConvertBack(object o, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
