using System.Collections.ObjectModel;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	/// <summary>
	/// A diagram item that stands for a report object. XRObject is typed loosely because not every
	/// report object is a control.
	/// </summary>
	public interface IXRDiagramItem : IDiagramItem {
		object XRObject { get; }
	}

	/// <summary>
	/// The diagram item of a report control. Setting the report object registers the item as the
	/// control's invalidator, so binding changes made elsewhere redraw the item.
	/// </summary>
	public class XRControlDiagramItem : DiagramItem, IXRDiagramItem, IReportExplorerItem {
		object xrObject;
		public object XRObjectBase {
			get { return xrObject; }
			set {
				xrObject = value;
				XRControl control = value as XRControl;
				if(control != null)
					ReportExtensions.XRControlInvalidator.Register(control, OnDataBindingsInvalidated);
			}
		}
		public XRControl XRObject { get { return xrObject as XRControl; } }
		object IXRDiagramItem.XRObject { get { return xrObject; } }
		protected virtual void OnDataBindingsInvalidated() {
			InvalidateVisual();
		}
	}

	/// <summary>
	/// Bands hold the report's controls, so controls can be dropped into them.
	/// </summary>
	public abstract class BandDiagramItemBase : XRControlDiagramItem {
		public new Band XRObject { get { return XRObjectBase as Band; } }
		public override bool CanContainItems { get { return true; } }
	}

	public class BandDiagramItem : BandDiagramItemBase {
		public BandKind BandKind { get; private set; }
		public void SetBandKind(BandKind bandKind) {
			BandKind = bandKind;
		}
	}
	public class GroupHeaderBandDiagramItem : BandDiagramItem { }
	public class GroupFooterBandDiagramItem : BandDiagramItem { }

	/// <summary>
	/// The report itself: the diagram's root item. It keeps the data binding mode the designer edits
	/// in and the field list of the report's data sources. Controls go into its bands, not into it.
	/// </summary>
	public class XtraReportDiagramItem : XRControlDiagramItem {
		public XtraReportDiagramItem() {
			DataBindingMode = DataBindingMode.Expressions;
			FieldListNodes = new ObservableCollection<FieldListNodeBase>();
		}
		public new XtraReport XRObject { get { return XRObjectBase as XtraReport; } }
		public XRDiagramControl Diagram { get; internal set; }
		public DataBindingMode DataBindingMode { get; set; }
		public ObservableCollection<FieldListNodeBase> FieldListNodes { get; private set; }
		public static XtraReportDiagramItem GetReportModel(XRDiagramControl diagram) {
			return diagram.RootItem() as XtraReportDiagramItem;
		}
	}

	public static class XRDiagramItemExtensions {
		/// <summary>
		/// The report object of the item as a T; null for items that stand for no report object or for
		/// another kind of object.
		/// </summary>
		public static T GetXRObject<T>(this IDiagramItem item) where T : class {
			IXRDiagramItem xrItem = item as IXRDiagramItem;
			return xrItem == null ? null : xrItem.XRObject as T;
		}
	}
}
