/*
 * Base class for converters that can be written directly as XAML markup extensions. The explicit
 * IValueConverter and IMultiValueConverter members forward to protected virtual methods. Any
 * method a derived class does not override throws NotImplementedException, so a converter supports
 * only the directions and binding kinds it overrides.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Solbetia.Foundation.WPF.Core.Converters
{
    public class ValueConverterExtension : MarkupExtension, IValueConverter, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returns the instance itself, so writing the converter inline as a markup extension
            // supplies it where a converter is expected, without declaring it as a resource.
            return this;
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.ConvertBack(value, targetType, parameter, culture);
        }

        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Multi-binding calls go to ConvertMulti rather than Convert, which keeps single-value
            // and multi-value overrides separate.
            return this.ConvertMulti(values, targetType, parameter, culture);
        }

        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return this.ConvertMultiBack(value, targetTypes, parameter, culture);
        }

        protected virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        protected virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        protected virtual object ConvertMulti(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        protected virtual object[] ConvertMultiBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
