/*
 * Chooses a DataTemplate from a DataBindingMode: Bindings gives BindingTemplate, and every other
 * mode gives ExpressionTemplate.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public class BindingModeToPropertyTemplateConverter : IValueConverter {
        public DataTemplate BindingTemplate { get; set; }
        public DataTemplate ExpressionTemplate { get; set; }
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Unboxing throws if the value is null or not a DataBindingMode, so the source binding
            // must supply the enum itself.
            return (DataBindingMode)value == DataBindingMode.Bindings ? BindingTemplate : ExpressionTemplate;
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Conversion is one-way; a binding that writes back here gets NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
