/*
 * Combines several bound values into one flag by returning false as soon as any value is a bool
 * false, and true otherwise, so non-bool values and an empty array count as passing; converting
 * back returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MireVo.Converters
{
    public class SubimtValidationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            foreach(var v in values)
            {
                if(v is bool)
                {
                    if(((bool)v) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
