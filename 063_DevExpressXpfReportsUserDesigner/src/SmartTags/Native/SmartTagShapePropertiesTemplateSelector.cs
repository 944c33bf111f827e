/*
 * Maps the concrete shape held by a ShapePropertiesModel to one of seven editor templates. The
 * tests run in a fixed order with is, so the first type that matches wins. Shapes matching none of
 * them get an empty template, and items that are not ShapePropertiesModel get null.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraPrinting.Shape;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public class SmartTagShapePropertiesTemplateSelector : DataTemplateSelector {
        public DataTemplate RectangleTemplate { get; set; }
        public DataTemplate ArrowTemplate { get; set; }
        public DataTemplate PolygonTemplate { get; set; }
        public DataTemplate StarTemplate { get; set; }
        public DataTemplate CrossTemplate { get; set; }
        public DataTemplate BracketTemplate { get; set; }
        public DataTemplate BraceTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var shapePropertiesModel = item as ShapePropertiesModel;
            if(shapePropertiesModel == null) return null;
            if(shapePropertiesModel.Shape.Shape is ShapeBrace)
                return BraceTemplate;
            if(shapePropertiesModel.Shape.Shape is ShapeBracket)
                return BracketTemplate;
            if(shapePropertiesModel.Shape.Shape is ShapeCross)
                return CrossTemplate;
            if(shapePropertiesModel.Shape.Shape is ShapeStar)
                return StarTemplate;
            if(shapePropertiesModel.Shape.Shape is ShapePolygon)
                return PolygonTemplate;
            if(shapePropertiesModel.Shape.Shape is ShapeArrow)
                return ArrowTemplate;
            // Since is also matches derived types, this base-class test sits last; moving it
            // higher would send any shape type tested below it that derives from FilletShapeBase
            // to RectangleTemplate.
            if(shapePropertiesModel.Shape.Shape is FilletShapeBase)
                return RectangleTemplate;
            return new DataTemplate();
        }
    }
}
