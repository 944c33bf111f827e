using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Declared nowhere (the localization extensions name it in Solbetia.Foundation.WPF.Core, whose
    /// part, 110, does not hold it): turns the resource manager's current culture into the layout
    /// direction, right-to-left for languages written that way.
    /// </summary>
    public class FlowDirectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cultureInfo = value as CultureInfo;
            return cultureInfo != null && cultureInfo.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
