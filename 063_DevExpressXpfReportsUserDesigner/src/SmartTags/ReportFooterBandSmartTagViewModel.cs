/*
 * Adds PrintAtBottom to the report footer's smart tag; by deriving from the report header model it
 * also exposes that model's PageBreak and KeepTogether.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
    public class ReportFooterBandSmartTagViewModel : ReportHeaderBandSmartTagViewModel {
        public ReportFooterBandSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public object PrintAtBottom {
            get { return GetPropertyValue("PrintAtBottom"); }
            set { SetPropertyValue("PrintAtBottom", value); }
        }
    }
}
