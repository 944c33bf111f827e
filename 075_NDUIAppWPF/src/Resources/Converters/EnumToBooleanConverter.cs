using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace NDUIApp.WPF.Resources.Converters
{
    /// <summary>
    /// Checks a radio button when the bound enum value's name equals ConverterParameter; checking
    /// it writes that member back. Unchecking writes nothing, so the group's checked button wins.
    /// </summary>
    public class EnumToBooleanConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == parameter as string;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isChecked && isChecked ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
