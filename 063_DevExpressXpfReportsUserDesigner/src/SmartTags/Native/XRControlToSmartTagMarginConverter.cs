/*
 * Computes a negative margin for a smart tag from three bound values: the diagram item, its
 * position as a Point, and its height as a double. The result shifts the tag up by 14 when the
 * item is tall enough and its Y allows, and otherwise out to the right by 14.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public class XRControlToSmartTagMarginConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Until every binding has resolved, a value can be null or UnsetValue; a zero
            // Thickness is returned then, before any cast is tried.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return new Thickness();

            const double surroundingSpace = 14;
            var sender = (DiagramItem)values[0];
            var isBand = sender is BandDiagramItemBase;
            var height = (double)values[2];
            // Bands, and items no taller than 14, always get the right-side margin.
            if(isBand || height <= surroundingSpace)
                return new Thickness(0, 0, -surroundingSpace, 0);
            // For example, height 30 at Y 20 gives Thickness(0, -14, 0, 0), while the same item at
            // Y 5 gives Thickness(0, 0, -14, 0), because Y is under 14.
            return ((Point)values[1]).Y >= surroundingSpace ? new Thickness(0, -surroundingSpace, 0, 0) : new Thickness(0, 0, -surroundingSpace, 0);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
