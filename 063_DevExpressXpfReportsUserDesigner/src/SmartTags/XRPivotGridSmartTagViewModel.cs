/*
 * Exposes a pivot grid's data source, data member, OLAP connection string and formatting rules to
 * its smart tag, each forwarded by path to the same-named property through the base class.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	public class XRPivotGridSmartTagViewModel : SmartTagViewModelBase {
		public XRPivotGridSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
		public object DataSource {
			get { return GetPropertyValue("DataSource"); }
			set { SetPropertyValue("DataSource", value); }
		}
		public object DataMember
		{
			get { return GetPropertyValue("DataMember"); }
			set { SetPropertyValue("DataMember", value); }
		}
		public object OLAPConnectionString {
			get { return GetPropertyValue("OLAPConnectionString"); }
			set { SetPropertyValue("OLAPConnectionString", value); }
		}
		public object FormattingRules {
			get { return GetPropertyValue("FormattingRules"); }
			set { SetPropertyValue("FormattingRules", value); }
		}
		/// <summary>
		/// The name differs from the underlying path: this reads and writes the Area property.
		/// </summary>
		public object FieldAreaForNewField {
			get { return GetPropertyValue("Area"); }
			set { SetPropertyValue("Area", value); }
		}
	}
}
