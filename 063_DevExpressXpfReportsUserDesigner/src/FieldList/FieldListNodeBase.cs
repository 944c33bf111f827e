using System;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	/// <summary>
	/// A node of the field list: a data source (a root node), a list in it or one of its fields. The
	/// data member is the path from the data source; a node made with a parent joins the parent's
	/// children.
	/// </summary>
	public class FieldListNodeBase {
		readonly bool isList;
		readonly Type nodeType;
		public FieldListNodeBase(object dataSource, string dataMember, string displayName, FieldListNodeBase parent = null, bool isList = false, Type nodeType = null) {
			DataSource = dataSource;
			DataMember = dataMember;
			DisplayName = displayName;
			Parent = parent;
			this.isList = isList;
			this.nodeType = nodeType;
			Children = new ObservableCollection<FieldListNodeBase>();
			if(parent != null)
				parent.Children.Add(this);
		}
		public object DataSource { get; private set; }
		public string DataMember { get; private set; }
		public string DisplayName { get; private set; }
		public FieldListNodeBase Parent { get; private set; }
		public ObservableCollection<FieldListNodeBase> Children { get; private set; }
		public bool IsDataSourceNode { get { return Parent == null; } }
		public ReportExtensions.BindingData BindingData { get { return new ReportExtensions.BindingData(DataSource, DataMember); } }
		public bool IsListNode() {
			return isList;
		}
		public Type GetNodeType() {
			return nodeType;
		}
	}
}
