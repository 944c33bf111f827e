/*
 * Converts between device text values and booleans for model properties: Convert takes a string
 * and returns a bool, and ConvertBack turns a bool into the text YES or NO. Both directions are
 * strict. They throw on null input, on a value of the wrong type, and on any target type other
 * than bool or string respectively.
 */
using System;
using NreAPI;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Data;

namespace Solbetia.Client.CompositionHost
{
    public class YesNoToBooleanConverter : IValueConverter
    {
        private const string YES_VALUE = "YES";
        private const string NO_VALUE = "NO";
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(value is string))
            {
                throw new NotSupportedException("YesNoToBooleanConverter supports only value of type 'string'. A value of type '" + value.GetType().Name + " was passed.");
            }


            // A request for bool? is rejected as well, since only bool itself is accepted.
            if (targetType != typeof(bool))
            {
                throw new NotSupportedException("YesNoToBooleanConverter.Convert supports return value of type 'bool'. A return type " + targetType.Name + " was requested.");
            }

            
            string valueStr = value.ToString();
            bool result;
            // Standard true/false text is tried first, so "True" gives true; only when that fails
            // are YES and NO compared ignoring case, so "yes" gives true, "No" gives false and
            // "maybe" throws.
            if (!Boolean.TryParse(valueStr, out result))
            {
                if (String.Compare(valueStr, YES_VALUE, true) == 0)
                {
                    result = true;
                }
                else if (String.Compare(valueStr, NO_VALUE, true) == 0)
                {
                    result = false;
                }
                else
                {
                    throw new ArgumentException("An unknown value '" + valueStr + "' was passed. Valid value are 'YES' or 'NO' (case insensitive).");
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(value is bool))
            {
                throw new NotSupportedException("YesNoToBooleanConverter.ConvertBack supports only value of type 'bool'. A value of type '" + value.GetType().Name + " was passed.");
            }

            if (targetType != typeof(string))
            {
                throw new NotSupportedException("YesNoToBooleanConverter.ConvertBack supports return value of type 'string'. A return type " + targetType.Name + " was requested.");
            }

            bool val = (bool)value;
            // Always writes upper-case YES or NO and never true/false, so "true" comes back as
            // "YES" after a round trip.
            string result = val ? YES_VALUE : NO_VALUE;
            return result;
            
        }

        #endregion
    }
}
