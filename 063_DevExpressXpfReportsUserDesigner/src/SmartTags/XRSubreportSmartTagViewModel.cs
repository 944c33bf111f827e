/*
 * Exposes a subreport's source URL, parameter bindings and formatting rules to its smart tag, each
 * read and written by same-named property path through the base class.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class XRSubreportSmartTagViewModel : SmartTagViewModelBase {
		public XRSubreportSmartTagViewModel(XtraReportDiagramItem reportModel)
			: base(reportModel) {
		}
		public object ReportSourceUrl {
			get { return GetPropertyValue("ReportSourceUrl"); }
			set { SetPropertyValue("ReportSourceUrl", value); }
		}
		public object ParameterBindings {
			get { return GetPropertyValue("ParameterBindings"); }
			set { SetPropertyValue("ParameterBindings", value); }
		}
		public object FormattingRules {
			get { return GetPropertyValue("FormattingRules"); }
			set { SetPropertyValue("FormattingRules", value); }
		}
	}
}
