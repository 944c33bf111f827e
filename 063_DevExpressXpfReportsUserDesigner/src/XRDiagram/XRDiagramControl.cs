using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	/// <summary>
	/// The report designer's diagram: its root item is the report, and the selection model shows the
	/// properties of the selected report objects rather than of their diagram items.
	/// </summary>
	public class XRDiagramControl : DiagramControl {
		protected override DiagramItem CreateRootItem() {
			return new XtraReportDiagramItem { Diagram = this };
		}
		protected override object GetEditObject(IDiagramItem item) {
			IXRDiagramItem xrItem = item as IXRDiagramItem;
			return xrItem != null && xrItem.XRObject != null ? xrItem.XRObject : item;
		}
	}
}
