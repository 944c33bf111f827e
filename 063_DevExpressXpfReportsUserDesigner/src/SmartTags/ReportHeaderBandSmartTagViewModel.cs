/*
 * Adds PageBreak and KeepTogether to the band smart tag, each forwarded under a path of the same
 * name; the report footer model derives from this one and inherits both.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
    public class ReportHeaderBandSmartTagViewModel : BandSmartTagViewModel {
        public ReportHeaderBandSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }

        public object PageBreak {
            get { return GetPropertyValue("PageBreak"); }
            set { SetPropertyValue("PageBreak", value); }
        }
        public object KeepTogether {
            get { return GetPropertyValue("KeepTogether"); }
            set { SetPropertyValue("KeepTogether", value); }
        }
    }
}
