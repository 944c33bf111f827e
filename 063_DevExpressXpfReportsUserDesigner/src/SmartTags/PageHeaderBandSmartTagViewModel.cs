/*
 * Adds the PrintOn setting to the band smart tag, forwarded through the base class's
 * GetPropertyValue and SetPropertyValue under the path PrintOn.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
    public class PageHeaderBandSmartTagViewModel : BandSmartTagViewModel {
        public PageHeaderBandSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public object PrintOn {
            get { return GetPropertyValue("PrintOn"); }
            set { SetPropertyValue("PrintOn", value); }
        }
    }
}
