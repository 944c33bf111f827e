using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// A drag over the report diagram: it shows the drag state while the pointer moves and does the
	/// drop. Positions reach DoDropActionInternal already in page coordinates.
	/// </summary>
	public abstract class ReportDesignerDragDropManagerBase {
		protected readonly XRDiagramControl diagram;
		protected ReportDesignerDragDropManagerBase(XRDiagramControl diagram) {
			this.diagram = diagram;
		}
		public virtual bool ShowPreview { get { return false; } }
		public abstract IDiagramItem DraggedItem { get; }
		internal abstract void UpdateDragState(DragEventArgs e, ref bool hideAdorner);
		public abstract void DoDropAction(DragEventArgs e);
		internal abstract void DoDropActionInternal(Point diagramMousePosition);
	}
}
