using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Xpf.ExpressionEditor.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	/// <summary>
	/// The expression editor's documentation panel in the report designer: besides the operators it
	/// lists the report's fields and report items, with commands to describe a field and to insert a
	/// field or a report item into the expression.
	/// </summary>
	public class ReportDesignerDocumentationControl : DocumentationControl {
		public ICommand SelectFieldCommand { get; private set; }
		public ICommand InsertFieldCommand { get; private set; }
		public ICommand InsertReportItemCommand { get; private set; }
		public IChildNodesSelector ChildNodesSelector { get; set; }
		public IEnumerable<FieldListNodeBase> FieldListNodes { get; set; }
		public IEnumerable<IReportExplorerItem> ReportItems { get; set; }
		public void AssignDocumentationControlCommands(ICommand selectFieldCommand, ICommand insertFieldCommand, ICommand insertReportItemCommand) {
			SelectFieldCommand = selectFieldCommand;
			InsertFieldCommand = insertFieldCommand;
			InsertReportItemCommand = insertReportItemCommand;
		}
	}
}
