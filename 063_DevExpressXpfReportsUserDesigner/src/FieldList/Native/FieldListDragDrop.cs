using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Browsing;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	/// <summary>
	/// What is dragged from the field list: the fields, the tool that binds them, and the item that
	/// would be placed for them (a control for one field, a table for several).
	/// </summary>
	public class FieldListDragDropData {
		public FieldListDragDropData(IDiagramItem item, FieldListTool fieldListTool, IEnumerable<FieldListNodeBase> fieldListNodes) {
			Item = item;
			FieldListTool = fieldListTool;
			FieldListNodes = fieldListNodes.ToList();
		}
		public IDiagramItem Item { get; private set; }
		public FieldListTool FieldListTool { get; private set; }
		public IList<FieldListNodeBase> FieldListNodes { get; private set; }
	}

	public class FieldListTool {
		/// <summary>
		/// A field can be bound to a control that names a default bindable property; bands take none.
		/// </summary>
		public bool CanAssignBinding(XRControl control) {
			return control != null && !(control is Band) && control.GetDefaultBindablePropertyName() != null;
		}
	}

	public class FieldListChildNodesSelector : IChildNodesSelector {
		public System.Collections.IEnumerable SelectChildren(object item) {
			FieldListNodeBase node = item as FieldListNodeBase;
			return node == null ? null : node.Children;
		}
	}

	public static class FieldListNodeExtensions {
		/// <summary>
		/// The data source and member of each node, in order.
		/// </summary>
		public static IList<DataInfo> GetDataPairs(this IEnumerable<FieldListNodeBase> nodes) {
			return nodes.Select(x => new DataInfo(x.DataSource, x.DataMember)).ToList();
		}
	}
}
