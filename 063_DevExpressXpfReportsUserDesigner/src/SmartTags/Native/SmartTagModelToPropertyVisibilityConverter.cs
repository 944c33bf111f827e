/*
 * Turns a smart tag model into Visibility by asking whether it contains the property named in the
 * converter parameter; as a MarkupExtension that returns itself, it can be used inline in XAML.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public class SmartTagModelToPropertyVisibilityConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // A null model yields null rather than Collapsed.
            if(value == null)
                return null;
            // The casts throw if the model does not implement ISupportHiddenProperties or the
            // parameter is not a string.
            var hasProperty = ((ISupportHiddenProperties)value).ContainsProperty((string)parameter);
            return hasProperty ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
