/*
 * Reuses the label smart tag's view model unchanged for table cells, adding no members.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class XRTableCellSmartTagViewModel : XRLabelSmartTagViewModel {
		public XRTableCellSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
	}
}
