/*
 * Shortens a string to a maximum length and appends "..." when it is longer; non-string values
 * pass through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;


namespace Solbetia.WpfControls.Converters
{
    /// <summary>
    ///     Cuts the text to a predefined length + "..." appended to the end
    /// </summary>
    public class BomAnalyzerModuleTextLengthConverter : IValueConverter
    {
        private const string postText = "...";
        /// <summary>
        /// Defaults to 70. A parameter overwrites it, and the new value stays for later calls on
        /// this instance.
        /// </summary>
        private int maxLength = 70;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var paramStr = parameter as string;
            if (paramStr != null)
                int.TryParse(paramStr, out maxLength);
            var field = value as string;
            // Example with parameter "3": "abcdef" gives "abc...", while "abc" is returned as is.
            return field == null ? value : field.Length <= maxLength ? value : field.Substring(0, maxLength) + postText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
