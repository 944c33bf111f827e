/*
 * Exposes only the table of contents' Levels property to its smart tag, read and written by path
 * through the base class.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class XRTableOfContentsSmartTagViewModel : SmartTagViewModelBase {
		public XRTableOfContentsSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }

		public object Levels {
			get { return GetPropertyValue("Levels"); }
			set { SetPropertyValue("Levels", value); }
		}
	}
}
