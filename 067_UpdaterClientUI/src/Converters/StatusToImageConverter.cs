/*
 * Maps a status text to the pack URI string of an application image resource, for WPF bindings.
 * The text is lower-cased and tested by substring in a fixed order, and the first match wins.
 * Non-string values and unmatched text yield null.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using log4net;

namespace UpdaterClientUI.Converters
{
    public class StatusToImageConverter : MarkupExtension, IValueConverter
    {
        static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string status = value as string;

                if (status != null)
                {
                    status = status.ToLower();
                    // Because of the leading space, "update available" matches, but a status that
                    // begins with "available" does not.
                    if (status.Contains(" available"))
                    {
                        return "pack://application:,,,/Resources/download-24x34.png";
                    }

                    if (status.Contains("up to date"))
                    {
                        return "pack://application:,,,/Resources/up-to-date@2x.png";
                    }

                    if (status.Contains("to install"))
                    {
                        return "pack://application:,,,/Resources/ready-to-install@2x.png";
                    }
                }

                return null;
            }
            catch (Exception exc)
            {
                // Errors are logged only outside the designer, and either way the converter
                // returns null.
                if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    _log.Error(exc);
                }

                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            System.Diagnostics.Debugger.Break();
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns itself, so the converter can be used inline in XAML without a resource entry.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
