/*
 * Exposes a check box's check state, text, format string and formatting rules as smart-tag
 * properties, read and written by property path through the base class. The constructor picks the
 * two binding paths once from the report's data binding mode. Bindings mode uses
 * DataBindings.*.Data, Expressions mode uses BeforePrint-named paths, and any other mode nests
 * those names under BeforePrint.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	using System.Linq.Expressions;
	using System.Windows.Forms;
	using DevExpress.Internal;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraReports.UI;

	public class XRCheckBoxSmartTagViewModel : SmartTagViewModelBase {
		private readonly string checkStateBinding;
		private readonly string textBinding;
		public XRCheckBoxSmartTagViewModel(XtraReportDiagramItem reportModel): base(reportModel) {
			if(ReportModel.DataBindingMode == DataBindingMode.Bindings)
			{
				this.checkStateBinding = "DataBindings.CheckState.Data";
				this.textBinding = "DataBindings.Text.Data";
			}
			else if(ReportModel.DataBindingMode == DataBindingMode.Expressions)
			{
				this.checkStateBinding = "BeforePrintCheckState";
				this.textBinding = "BeforePrintText";
			}
			else
			{
				this.checkStateBinding = "BeforePrint.BeforePrintCheckState";
				this.textBinding = "BeforePrint.BeforePrintText";
			}
		}
		public CheckState CheckState {
			// The direct cast unboxes, so the stored value must be a CheckState; a null value
			// would throw here.
			get { return (CheckState)GetPropertyValue("CheckState"); }
			set { SetPropertyValue("CheckState", value); }
		}
		public object CheckStateBinding {
			get { return GetPropertyValue(checkStateBinding); }
			set { SetPropertyValue(checkStateBinding, value); }
		}
		public object Text {
			get { return GetPropertyValue("Text"); }
			set { SetPropertyValue("Text", value); }
		}
		public object TextBinding
		{
			get { return GetPropertyValue(textBinding); }
			set
			{
				SetPropertyValue(textBinding, value);
				// Raises a change notification under the TextBinding name after the write; the
				// CheckStateBinding setter does not do this.
				RaisePropertyChanged(ExpressionHelper.GetPropertyName((XRCheckBoxSmartTagViewModel x) => x.TextBinding));
			}
		}
		public object FormatString {
			get { return GetPropertyValue("TextFormatString"); }
			set { SetPropertyValue("TextFormatString", value); }
		}
		public object FormattingRules {
			get { return GetPropertyValue("FormattingRules"); }
			set { SetPropertyValue("FormattingRules", value); }
		}
	}
}
