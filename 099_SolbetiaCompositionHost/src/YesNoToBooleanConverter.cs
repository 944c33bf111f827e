/*
 * Converts between device strings and booleans. Convert accepts what bool.TryParse reads and
 * otherwise "YES" or "NO" in any case, while ConvertBack always writes "YES" or "NO". Both
 * directions reject null values, wrong input types, and any target type other than bool or string
 * respectively. ModelBase.SetAttribute asks ConvertBack for a string target, so the string check
 * passes there.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Solbetia.CompositionHost
{
   public class YesNoToBooleanConverter : IValueConverter
    {
        private const string YES_VALUE = "YES";
        private const string NO_VALUE = "NO";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null is not treated as false: a null attribute value reaching this converter through
            // ModelBase.GetAttribute throws.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            
            if (!(value is string))
            {
                throw new NotSupportedException("YesNoToBooleanConverter supports only value of type 'string'. A value of type '" + value.GetType().Name + " was passed.");
            }

            // The comparison is exact, so typeof(bool?) as a target is rejected too.
            if (targetType != typeof(Boolean))
            {
                throw new NotSupportedException("YesNoToBooleanConverter.Convert supports return value of type 'bool'. A return type " + targetType.Name + " was requested.");
            }

            string strValue = value.ToString();
            bool boolValue;

            // bool.TryParse is tried first, so "True" or "false" are handled there; only when it
            // fails are YES and NO compared ignoring case. Example: "yes" fails TryParse, matches
            // YES and gives true, while "Y" matches neither and throws ArgumentException.
            if (!bool.TryParse(strValue, out boolValue))
            {
                if (string.Compare(strValue, YES_VALUE, true) == 0)
                {
                    boolValue = true;
                }
                else if (
                    string.Compare(strValue, NO_VALUE, true) == 0)
                {
                    boolValue = false;
                }
                else
                {
                    throw new ArgumentException("An unknown value '" + strValue + "' was passed. Valid value are 'YES' or 'NO' (case insensitive).");
                }
            }

            return boolValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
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

            // Output is always upper case, so a value read as "yes" is written back as "YES".
            return ((bool)value) ? YES_VALUE : NO_VALUE;
        }

    }
}
