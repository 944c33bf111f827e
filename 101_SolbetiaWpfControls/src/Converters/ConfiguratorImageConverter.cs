/*
 * Maps a module name, taken from the value's ToString, to an image. "Properties" and "Advanced
 * Find" get pack URIs into the Solbetia.WpfControls.Base assembly's Resources folder, and
 * "Summary" and "Analytics" use ResourceUtils values. Null or any other name gets the configurator
 * image, and ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Solbetia.WpfControls.Base.Utils;

namespace Solbetia.WpfControls.Converters
{
    public class ConfiguratorImageConverter : IValueConverter
    {
        /// <summary>
        /// Pack URI prefix for the resource assembly; each relative resource path is appended to
        /// it.
        /// </summary>
        const string BaseUri = "pack://application:,,,/Solbetia.WpfControls.Base;component/";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return BaseUri + "Resources/configurator22X23.png";

            var module = value.ToString();

            // Matching is exact and case-sensitive, so "summary" falls to the default image.
            switch(module)
            {
                case "Properties":
                    return BaseUri + "Resources/Properties21X22.png";
                case "Advanced Find":
                    return BaseUri + "Resources/advanced-find23X23.png";
                case "Summary":
                    return ResourceUtils.ImageSummary32X36;
                case "Analytics":
                    return ResourceUtils.ImageAnalytics40X36;
                default:
                    return BaseUri + "Resources/configurator22X23.png";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
