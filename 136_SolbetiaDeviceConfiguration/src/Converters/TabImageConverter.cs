/*
 * Maps a tab header value to the icon shown on that tab, matching its string form exactly and
 * case-sensitively.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Solbetia.WpfControls.Base.Utils;

namespace Solbetia.DeviceConfiguration.Converters
{
    public class TabImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gets the same configuration icon as any header that is not recognised.
            if (value == null) return ResourceUtils.ImageConfiguration22X23;
            string str = value.ToString();
            // Only the exact texts "Properties" and "Advanced Find" choose other icons;
            // "properties" in lower case falls to the default.
            switch (str)
            {
                case "Properties":
                    return ResourceUtils.ImageProperties22X23;
                case "Advanced Find":
                    return ResourceUtils.ImageAdvancedFind22X23;
                default:
                    return ResourceUtils.ImageConfiguration22X23;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { return null; }
    }
}
