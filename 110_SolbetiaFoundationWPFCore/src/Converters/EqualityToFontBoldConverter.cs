using System;

namespace Solbetia.Foundation.WPF.Core.Converters
{
    using System.Globalization;
    using System.Windows;

    /// <summary>
    /// Converts equality with the parameter to font bold weight.
    /// </summary>
    public class EqualityToFontBoldConverter : EqualityToBooleanConverter
    {

        /// <summary>
        /// Gets the type of the target.
        /// </summary>
        protected override System.Type TargetType
        {
            // Overrides the base target check, so bindings must target FontWeight or
            // Nullable<FontWeight>.
            get { return typeof(FontWeight); }
        }

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The base returns the TrueValue or FalseValue objects, which default to boxed
            // booleans; setting either to a non-boolean makes this cast throw.
            return (bool)base.Convert(value, targetType, parameter, culture) ? FontWeights.Bold : FontWeights.Normal;
        }
    }

}
