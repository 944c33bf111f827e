using System.Collections.Generic;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
	public static class GroupSortUtils {
		/// <summary>
		/// The field list node of the report for the data source and member, searched depth first; with
		/// listsOnly, only list nodes and data source nodes match. Null when there is none.
		/// </summary>
		public static FieldListNodeBase FindDataMemberNode(XtraReportDiagramItem reportModel, object dataSource, string dataMember, bool listsOnly) {
			return Find(reportModel.FieldListNodes, dataSource, dataMember ?? string.Empty, listsOnly);
		}
		static FieldListNodeBase Find(IEnumerable<FieldListNodeBase> nodes, object dataSource, string dataMember, bool listsOnly) {
			foreach(FieldListNodeBase node in nodes) {
				if(Equals(node.DataSource, dataSource) && (node.DataMember ?? string.Empty) == dataMember && (!listsOnly || node.IsListNode() || node.IsDataSourceNode))
					return node;
				FieldListNodeBase found = Find(node.Children, dataSource, dataMember, listsOnly);
				if(found != null)
					return found;
			}
			return null;
		}
	}
}
