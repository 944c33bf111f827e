/*
 * Exposes a shape's stretch, fill color, line width, angle, editable shape and formatting rules to
 * its smart tag, plus a ShapePropertiesModel built from the current shape. The constructor builds
 * that model from the Shape getter, so the stored EditableShape value must cast to RotatedShape.
 * Assigning Shape rebuilds the model and raises change notifications for ShapePropertiesModel and
 * Angle.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	using DevExpress.XtraPrinting.Shape.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Internal;
	using System.Linq.Expressions;
	public class XRShapeSmartTagViewModel : SmartTagViewModelBase {
		object shapePropertiesModel;
		public XRShapeSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) {
			shapePropertiesModel = new ShapePropertiesModel(ReportModel, (RotatedShape)Shape);
		}
		public object Stretch {
			get { return GetPropertyValue("Stretch"); }
			set { SetPropertyValue("Stretch", value); }
		}
		public object FillColor {
			get { return GetPropertyValue("FillColor"); }
			set { SetPropertyValue("FillColor", value); }
		}
		public object LineWidth {
			get { return GetPropertyValue("LineWidth"); }
			set { SetPropertyValue("LineWidth", value); }
		}
		public object Angle {
			get { return GetPropertyValue("Angle"); }
			set { SetPropertyValue("Angle", value); }
		}
		public object ShapePropertiesModel {
			get { return shapePropertiesModel; }
			// A plain field setter that raises no notification, which is why the Shape setter
			// raises one itself after assigning.
			set { shapePropertiesModel = value; }
		}
		public object Shape {
			get { return GetPropertyValue("EditableShape"); }
			set { 
				SetPropertyValue("EditableShape", value);
				// The cast throws unless value is a RotatedShape or null, and the model is rebuilt
				// after the write so it reflects the new shape.
				ShapePropertiesModel = new ShapePropertiesModel(ReportModel, (RotatedShape)value);
				RaisePropertyChanged(ExpressionHelper.GetPropertyName((XRShapeSmartTagViewModel x) => x.ShapePropertiesModel));
				RaisePropertyChanged(ExpressionHelper.GetPropertyName((XRShapeSmartTagViewModel x) => x.Angle));
			}
		}
		public object FormattingRules {
			get { return GetPropertyValue("FormattingRules"); }
			set { SetPropertyValue("FormattingRules", value); }
		}
	}
}
