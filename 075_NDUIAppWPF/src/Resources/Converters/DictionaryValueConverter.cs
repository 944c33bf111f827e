/*
 * Maps a bound value to an object through the Values dictionary. A missing key returns UnsetValue,
 * so the binding falls back to its FallbackValue or default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace NDUIApp.WPF.Resources.Converters
{
    public class DictionaryValueConverter : IValueConverter
    {
        public DictionaryValueConverter()
        {
            Values = new Dictionary<object, object>();
        }

        public Type KeyType { get; set; }

        public Dictionary<object, object> Values { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // When unset, KeyType is taken from the first key and kept, so every key is assumed to
            // be of that type.
            if (KeyType == null)
                KeyType = Values.Keys.First().GetType();
            // Enum keys need conversion first: a bound int 2 becomes the enum member with value 2
            // before the lookup.
            if (KeyType.IsEnum)
                value = Enum.ToObject(KeyType, value);
            if (Values.ContainsKey(value))
                return Values[value];
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
