/*
 * Report designer expression editor base that fills its documentation panel with field-list and
 * report-item trees and turns picks from them into expression text. Changes to ContextInstance,
 * ReportModel or Context rebuild those trees, but only once all three are set. Attaching the
 * documentation control wires three commands and then runs the same rebuild. A picked field is
 * made relative to the context's data member, mapped to a display name and normalized before it is
 * raised as an element-selected event.
 */
using DevExpress.Data;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.DataAccess.Native.ExpressionEditor;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.ExpressionEditor.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Expressions.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.ExpressionEditor;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	public abstract class ReportDesignerExpressionEditorControlBase : DevExpress.Xpf.ExpressionEditor.ExpressionEditorControl {
		public static readonly DependencyProperty SelectedItemProperty;
		public static readonly DependencyProperty ContextInstanceProperty;
		public static readonly DependencyProperty ReportModelProperty;
		static ReportDesignerExpressionEditorControlBase() {
			// ContextInstance, ReportModel and the inherited Context all call
			// OnContextInstanceChanged, so the trees refresh whichever of them is set last.
			DependencyPropertyRegistrator<ReportDesignerExpressionEditorControlBase>.New()
				.Register(d => d.SelectedItem, out SelectedItemProperty, (FieldListNodeBase)null)
				.Register(d => d.ContextInstance, out ContextInstanceProperty, (DevExpress.Data.IDataContainerBase2)null, d => d.OnContextInstanceChanged())
				.Register(d => d.ReportModel, out ReportModelProperty, (XtraReportDiagramItem)null, d => d.OnContextInstanceChanged())
				.OverrideMetadata(ContextProperty, (object)null, d => d.OnContextInstanceChanged()).OverrideDefaultStyleKey();
		}

		internal ReportDesignerDocumentationControl DocumentationControl {
			// The cast throws if the attached documentation control is of another type.
			get { return (ReportDesignerDocumentationControl)documentationControl; }
		}
		internal object GetDataSource() {
			return MayBe.With(ContextInstance, x => x.GetEffectiveDataSource());
		}
		internal string GetDataMember() {
			return MayBe.With(ContextInstance, x => x.GetEffectiveDataMember());
		}
		protected virtual DevExpress.Xpf.Grid.IChildNodesSelector GetChildNodeSelector() {
			return new FieldListChildNodesSelector();
		}
		/// <summary>
		/// Data source root nodes are left out of the auto-complete items.
		/// </summary>
		protected virtual IEnumerable<FieldListNodeBase> FilterAutoCompleteItems(IEnumerable<FieldListNodeBase> autoCompleteItems) {
			return autoCompleteItems.Where(x => !x.IsDataSourceNode);
		}
		/// <summary>
		/// Any exception from resolving the typed text counts as invalid, including a failed cast
		/// of ContextInstance.
		/// </summary>
		protected override bool ExpressionIsValid() {
			try {
				((IDisplayNamePropertyContainer)ContextInstance).GetRealPropertyValue(AutoCompleteListViewModel.GetText());
				return true;
			} catch {
				return false;
			}
		}
		public override void AttachDocumentationControl(Xpf.ExpressionEditor.Native.DocumentationControl documentationControl) {
			base.AttachDocumentationControl(documentationControl);
			DocumentationControl.AssignDocumentationControlCommands(
					DelegateCommandFactory.Create<FieldListNodeBase>(SetSelectedOperator),
					DelegateCommandFactory.Create<FieldListNodeBase>(InsertFieldToExpression, CanInsertFieldToExpression),
					DelegateCommandFactory.Create<IReportExplorerItem>(InsertReportItemToExpression, CanInsertReportItemToExpression));
			// Rebuilds now, because the context may have been set before the panel was attached.
			OnContextInstanceChanged();
		}
		void SetSelectedOperator(FieldListNodeBase field) {
			if(documentationControl == null) {
				return;
			}
			// A list node clears the description. Any other field uses the operator info whose
			// name matches its display name, or else a generic column info in the Fields category.
			if(field.IsListNode()) {
				documentationControl.SelectedOperatorInfo = null;
				return;
			}
			ItemInfoBase item = documentationControl.OperatorsInfo.FirstOrDefault(x => x.Name == field.DisplayName);
			documentationControl.SelectedOperatorInfo = item ?? new ColumnInfo {
				Category = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption),
				Type = field.GetNodeType()
			};
		}
		string GetSelectedDataMember(string dataMember) {
			// Strips the context's data member and the separator after it from a path. For
			// example, context Orders and path Orders.Price give Price. An empty context or path,
			// or a path not starting with the context, is returned unchanged.
			return string.IsNullOrEmpty(GetDataMember()) || string.IsNullOrEmpty(dataMember) || !dataMember.StartsWith(GetDataMember()) ? dataMember : dataMember.Substring(GetDataMember().Length + 1);
		}
		string NormalizeDataMember(string dataMember, bool isHandler) {
			string dataMemberDisplayName = dataMember;
			// Report item paths are used as given, while field paths are made relative and turned
			// into display names by the context. The result goes with the current text and caret
			// position to FieldNameHelper, then through ExpressionBindingHelper normalization.
			string selectedDataMember = isHandler ? dataMember : ((IDisplayNamePropertyContainer)ContextInstance).GetDisplayName(GetSelectedDataMember(dataMember));
			FieldNameHelper nh = new FieldNameHelper(AutoCompleteListViewModel.GetText());
			string fieldName = nh.GetFieldName(selectedDataMember, AutoCompleteListViewModel.GetCaretPosition());
			string str = ExpressionBindingHelper.NormalizeDataMember(fieldName);
			return str;
		}
		void InsertFieldToExpression(FieldListNodeBase node) {
			string dataMember = MayBe.With(node, x => x.DataMember);
			FieldListNodeBase parent = node.Parent;
			// Children of the parameters data source get a Parameters-prefixed data member from
			// EmbeddedFieldsHelper.
			if(parent != null && parent.IsDataSourceNode && parent.DataSource is ParametersDataSource) {
				dataMember = EmbeddedFieldsHelper.GetDataMember("Parameters", dataMember);
			}
			dataMember = NormalizeDataMember(dataMember, false);
			OnDocumentationControlElementSelected(this, new IntelliElementSelectedEventArgs(dataMember));
		}
		bool CanInsertFieldToExpression(FieldListNodeBase node) {
			if(node == null) {
				return false;
			}
			// A parameter node with a data member can be inserted. Any other node can be inserted
			// unless its data member equals the context's own, which excludes the context list
			// itself.
			return (node.DataSource is ParametersDataSource && !string.IsNullOrEmpty(node.DataMember)) || node.DataMember != GetDataMember();
		}
		void InsertReportItemToExpression(IReportExplorerItem item) {
			XRControl xRControl = MayBe.With(item as DevExpress.Diagram.Core.IDiagramItem, x => x.GetXRObject<XRControl>());
			if(xRControl == null) {
				return;
			}
			// The report root is referred to as Report and other controls by their Name, both
			// under ReportItems.
			string name = xRControl is XtraReport ? "Report" : xRControl.Name;
			string dataMember = EmbeddedFieldsHelper.GetDataMember("ReportItems", name);
			dataMember = NormalizeDataMember(dataMember, true);
			OnDocumentationControlElementSelected(this, new IntelliElementSelectedEventArgs(dataMember));
		}
		bool CanInsertReportItemToExpression(IReportExplorerItem item) {
			return true;
		}

		void OnContextInstanceChanged() {
			if(Context == null || ReportModel == null || ContextInstance == null) {
				return;
			}
			if(DocumentationControl != null) {
				DocumentationControl.ChildNodesSelector = GetChildNodeSelector();
				// The field tree holds the node for the context's data source and member, plus the
				// parameters node when it has children. The report-item tree is rooted at the
				// report model.
				IEnumerable<FieldListNodeBase> listNodes = GroupSortUtils.FindDataMemberNode(ReportModel, GetDataSource(), GetDataMember(), false).Yield();
				// SingleOrDefault allows at most one parameters root; more than one throws.
				FieldListNodeBase parametersNode = ReportModel.FieldListNodes.SingleOrDefault(x => x.DataSource is DevExpress.XtraReports.Native.Parameters.ParametersDataSource);
				if(parametersNode != null && parametersNode.Children.Any()) {
					listNodes = listNodes.Concat(parametersNode.Yield());
				}
				DocumentationControl.FieldListNodes = listNodes;
				DocumentationControl.ReportItems = ReportModel.Yield();
			}
		}
		public FieldListNodeBase SelectedItem {
			get { return (FieldListNodeBase)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		public IDataContainerBase2 ContextInstance {
			get { return (IDataContainerBase2)GetValue(ContextInstanceProperty); }
			set { SetValue(ContextInstanceProperty, value); }
		}
		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}
	}
	/// <summary>
	/// Concrete editor that uses the base behavior unchanged.
	/// </summary>
	public class ReportExpressionEditorControl : ReportDesignerExpressionEditorControlBase { }
}
