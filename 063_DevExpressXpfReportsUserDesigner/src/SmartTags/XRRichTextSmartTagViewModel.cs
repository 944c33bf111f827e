/*
 * Exposes a rich text control's RTF content, growth and shrink flags, formatting rules and the RTF
 * and HTML binding targets to its smart tag. The two binding paths are chosen once in the
 * constructor from the report's data binding mode. Bindings mode uses DataBindings.Rtf.Data and
 * DataBindings.Html.Data, Expressions mode uses BeforePrintRtf and BeforePrintHtml, and any other
 * mode nests those names under BeforePrint.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraReports.UI;
	using DevExpress.XtraPrinting.Export;
	using DevExpress.XtraPrinting;

	public class XRRichTextSmartTagViewModel : SmartTagViewModelBase {
		private readonly string rtfBindingPath;
		private readonly string htmlBindingPath;
		public XRRichTextSmartTagViewModel(XtraReportDiagramItem reportModel)
			: base(reportModel) {
			if (reportModel.DataBindingMode == DataBindingMode.Bindings)
			{
				rtfBindingPath = "DataBindings.Rtf.Data";
				htmlBindingPath = "DataBindings.Html.Data";
			}
			else if (reportModel.DataBindingMode == DataBindingMode.Expressions)
			{
				rtfBindingPath = "BeforePrintRtf";
				htmlBindingPath = "BeforePrintHtml";
			}
			else
			{
				rtfBindingPath = "BeforePrint.BeforePrintRtf";
				htmlBindingPath = "BeforePrint.BeforePrintHtml";
			}
		}
		public object Rtf {
			get { return GetPropertyValue("Rtf"); }
			set { SetPropertyValue("Rtf", value); }
		}
		/// <summary>
		/// Goes through whichever path the constructor chose; for example, a report in Expressions
		/// mode reads and writes BeforePrintRtf here.
		/// </summary>
		public object RtfDataBinding {
			get { return GetPropertyValue(rtfBindingPath); }
			set { SetPropertyValue(rtfBindingPath, value); }
		}
		public object HtmlDataBinding {
			get { return GetPropertyValue(htmlBindingPath); }
			set { SetPropertyValue(htmlBindingPath, value); }
		}
		public object FormattingRules {
			get { return GetPropertyValue("FormattingRules"); }
			set { SetPropertyValue("FormattingRules", value); }
		}
		public object CanGrow {
			get { return GetPropertyValue("CanGrow"); }
			set { SetPropertyValue("CanGrow", value); }
		}
		public object CanShrink {
			get { return GetPropertyValue("CanShrink"); }
			set { SetPropertyValue("CanShrink", value); }
		}
	}
}
