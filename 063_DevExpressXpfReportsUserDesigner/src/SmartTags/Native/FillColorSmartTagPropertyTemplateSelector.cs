/*
 * Picks the fill-colour editor template for a shape smart tag only when the shape is fillet-based
 * or an ellipse.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraPrinting.Shape;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public class FillColorSmartTagPropertyTemplateSelector  : DataTemplateSelector {
        public DataTemplate SmartTagPropertyTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var model = item as ShapePropertiesModel;
            // Items that are not ShapePropertiesModel get null.
            if(model == null)
                return null;
            var show = model.Shape.Shape is FilletShapeBase || model.Shape.Shape is ShapeEllipse;
            if(!show) {
                // Other shapes get a new empty template, so no fill-colour editor is shown for
                // them.
                return new DataTemplate();
            }
            return SmartTagPropertyTemplate;
        }
    }
}
