/*
 * Exposes a sparkline's data source, data member, value member and view to its smart tag, each
 * read and written by path through the base class.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class XRSparkLineSmartTagViewModel : SmartTagViewModelBase {
		public XRSparkLineSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
		public object DataSource {
			get { return GetPropertyValue("DataSource"); }
			set { SetPropertyValue("DataSource", value); }
		}
		public object DataMember {
			get { return GetPropertyValue("DataMember"); }
			set { SetPropertyValue("DataMember", value); }
		}
		public object ValueMember {
			get { return GetPropertyValue("ValueMember"); }
			set { SetPropertyValue("ValueMember", value); }
		}
		/// <summary>
		/// View maps to the EditableSparklineView path, not to a property named View.
		/// </summary>
		public object View {
			get { return GetPropertyValue("EditableSparklineView"); }
			set { SetPropertyValue("EditableSparklineView", value); }
		}
	}
}
