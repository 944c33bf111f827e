/*
 * Value converter that compares the bound value with the converter parameter and returns TrueValue
 * or FalseValue, which default to true and false. The target type must be TargetType or its
 * nullable form. Derived converters override TargetType and map the result, as
 * EqualityToFontBoldConverter does with font weights. Converting back does nothing.
 */
using System;
using System.Windows;

namespace Solbetia.Foundation.WPF.Core.Converters
{
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Converts equality with the parameter to a boolean value.
    /// </summary>
    [ValueConversion(typeof(object), typeof(bool))]
    public class EqualityToBooleanConverter : ValueConverterExtension
    {
        private object _trueValue = true;
        private object _falseValue = false;

        public object TrueValue
        {
            get { return _trueValue; }
            set { _trueValue = value; }
        }

        public object FalseValue
        {
            get { return _falseValue; }
            set { _falseValue = value; }
        }

        /// <summary>
        /// Gets the type of the target.
        /// </summary>
        protected virtual System.Type TargetType
        {
            get { return typeof(bool); }
        }

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: with TargetType bool, a bool? target passes, an int target throws, and an
            // object target throws because object is a reference type.
            if (targetType != TargetType)
            {
                if (targetType.IsValueType)
                {
                    var nullableType = typeof(Nullable<>).MakeGenericType(new System.Type[] { TargetType });
                    if (targetType != nullableType)
                    {
                        throw new ArgumentException(string.Format("Target type must be of type {0} or Nullable<{0}>.", TargetType.Name));
                    }
                }
                else
                {
                    throw new System.ArgumentException(string.Format("Target type must be of type {0}.", TargetType.Name));
                }
            }

            if (value != null)
            {
                // Equality uses the value's own Equals, so an int 3 does not match the string "3"
                // that a XAML ConverterParameter supplies.
                if (!value.Equals(parameter))
                {
                    return _falseValue;
                }

                return _trueValue;
            }

            // A null value matches only a null parameter.
            if (parameter != null)
            {
                return _falseValue;
            }

            return _trueValue;
        }

        protected override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing leaves the source unchanged, so a two-way binding never writes
            // back through this converter.
            return Binding.DoNothing;
        }
    }
}
