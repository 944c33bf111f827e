/*
 * Smart-tag view models for the different band kinds. Each property forwards a string path to the
 * base class, which reads or writes that property on the current diagram selection. Dotted paths
 * such as "MultiColumn.Mode" reach nested properties. Values are typed as object, and a read gives
 * null when the selection has no such property.
 */
using System;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
    /// <summary>
    /// Every band view model below derives from this class, so each of them exposes
    /// FormattingRules.
    /// </summary>
    public class BandSmartTagViewModel : SmartTagViewModelBase {
        public BandSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }

        public Object FormattingRules {
            get { return GetPropertyValue("FormattingRules");  }
            set { SetPropertyValue("FormattingRules", value);  }
        }
    }
    /// <summary>
    /// Exposes detail band options: sorting, page breaks, keeping content together and multi-column
    /// settings.
    /// </summary>
    public class DetailBandSmartTagViewModel : BandSmartTagViewModel {
        public DetailBandSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public Object SortFields {get{return GetPropertyValue("SortFields");}set{SetPropertyValue("SortFields",value);}}
        /// <summary>
        /// The MultiColumn properties all go through the nested MultiColumn object, and each one
        /// names a single sub-property by a dotted path.
        /// </summary>
        public Object MultiColumnMode {get{return GetPropertyValue("MultiColumn.Mode");}set{SetPropertyValue("MultiColumn.Mode",value);}}
        public Object MultiColumnLayout { get { return GetPropertyValue("MultiColumn.Layout"); } set { SetPropertyValue("MultiColumn.Layout", value); } }
        public Object MultiColumnColumnCount { get { return GetPropertyValue("MultiColumn.ColumnCount"); } set { SetPropertyValue("MultiColumn.ColumnCount", value); } }
        public Object MultiColumnColumnWidth { get { return GetPropertyValue("MultiColumn.ColumnWidth"); } set { SetPropertyValue("MultiColumn.ColumnWidth", value); } }
        public Object MultiColumnColumnSpacing { get { return GetPropertyValue("MultiColumn.ColumnSpacing"); } set { SetPropertyValue("MultiColumn.ColumnSpacing", value); } }
        /// <summary>
        /// PageBreak is declared again in each band view model because this base class does not
        /// define it.
        /// </summary>
        public Object PageBreak { get { return GetPropertyValue("PageBreak"); } set { SetPropertyValue("PageBreak", value); } }
        public Object KeepTogether { get { return GetPropertyValue("KeepTogether"); } set { SetPropertyValue("KeepTogether", value); } }
        public Object KeepTogetherWithDetailReports { get { return GetPropertyValue("KeepTogetherWithDetailReports"); } set { SetPropertyValue("KeepTogetherWithDetailReports", value); } }
    }
    /// <summary>
    /// Exposes the data source, data member, filter and design-time detail count of a detail report
    /// band.
    /// </summary>
    public class DetailReportBandSmartTagViewModel : BandSmartTagViewModel {
        public DetailReportBandSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public Object DataSource { get { return GetPropertyValue("DataSource"); } set { SetPropertyValue("DataSource", value);  } }
        public Object DataMember { get { return GetPropertyValue("DataMember"); } set { SetPropertyValue("DataMember", value); } }
        public Object FilterString { get { return GetPropertyValue("FilterString"); } set { SetPropertyValue("FilterString", value); } }
        /// <summary>
        /// This path reaches DetailCountAtDesignTime through ReportPrintOptions instead of through
        /// the band itself.
        /// </summary>
        public Object DetailCountAtDesignTime { get { return GetPropertyValue("ReportPrintOptions.DetailCountAtDesignTime"); } set { SetPropertyValue("ReportPrintOptions.DetailCountAtDesignTime", value); } }
        public Object PageBreak { get { return GetPropertyValue("PageBreak"); } set { SetPropertyValue("PageBreak", value); } }
    }
    /// <summary>
    /// Exposes group footer options; GroupUnion, PageBreak, KeepTogether, RepeatEveryPage and
    /// PrintAtBottom use the same names as on the group header.
    /// </summary>
    public class GroupFooterBandSmartTagViewModel : BandSmartTagViewModel {
        public GroupFooterBandSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public Object GroupUnion { get { return GetPropertyValue("GroupUnion"); } set { SetPropertyValue("GroupUnion", value); } }
        public Object PageBreak { get { return GetPropertyValue("PageBreak"); } set { SetPropertyValue("PageBreak", value); } }
        public Object KeepTogether { get { return GetPropertyValue("KeepTogether"); } set { SetPropertyValue("KeepTogether", value); } }
        public Object RepeatEveryPage { get { return GetPropertyValue("RepeatEveryPage"); } set { SetPropertyValue("RepeatEveryPage", value); } }
        public Object PrintAtBottom { get { return GetPropertyValue("PrintAtBottom"); } set { SetPropertyValue("PrintAtBottom", value); } }
    }
    /// <summary>
    /// Exposes group header options. It adds GroupFields, Level and SortingSummary to the
    /// properties it shares with the footer.
    /// </summary>
    public class GroupHeaderBandSmartTagViewModel : BandSmartTagViewModel {
        public GroupHeaderBandSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public Object GroupUnion { get { return GetPropertyValue("GroupUnion"); } set { SetPropertyValue("GroupUnion", value); } }
        public Object GroupFields { get { return GetPropertyValue("GroupFields"); } set { SetPropertyValue("GroupFields", value); } }
        public Object Level { get { return GetPropertyValue("Level"); } set { SetPropertyValue("Level", value); } }
        public Object SortingSummary { get { return GetPropertyValue("SortingSummary"); } set { SetPropertyValue("SortingSummary", value); } }
        public Object PageBreak { get { return GetPropertyValue("PageBreak"); } set { SetPropertyValue("PageBreak", value); } }
        public Object KeepTogether { get { return GetPropertyValue("KeepTogether"); } set { SetPropertyValue("KeepTogether", value); } }
        public Object RepeatEveryPage { get { return GetPropertyValue("RepeatEveryPage"); } set { SetPropertyValue("RepeatEveryPage", value); } }
        public Object PrintAtBottom { get { return GetPropertyValue("PrintAtBottom"); } set { SetPropertyValue("PrintAtBottom", value); } }
    }
}
