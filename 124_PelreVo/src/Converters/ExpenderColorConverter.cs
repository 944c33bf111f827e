/*
 * Converts a bool expanded flag into a top-to-bottom LinearGradientBrush. The brush is white at
 * offset 0 and ends at offset 1 in red when the flag is true, or in a fixed color parsed from a
 * hex string when it is false. ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace PelreVo.Converters
{
   

    [ValueConversion(typeof(bool), typeof(LinearGradientBrush))]
    class ExpenderColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is an unboxing cast, so a null or non-bool value throws here.
            bool isExpanded = (bool)(value);
            LinearGradientBrush brush = new LinearGradientBrush()
               {
                   StartPoint = new Point(0, 0),
                   EndPoint = new Point(0, 1),
                   GradientStops =
                       {
                           new GradientStop(Colors.White, 0)
                       }
               };

            Color color = isExpanded ? Colors.Red : (Color)ColorConverter.ConvertFromString("#FF728183");

            brush.GradientStops.Add(new GradientStop(color, 1));
            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return null;
        }

    }
}
