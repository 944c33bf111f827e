/*
 * Gives the report's smart tag a set of untyped properties for the report as a whole. Each
 * accessor forwards a fixed path string to GetPropertyValue or SetPropertyValue from
 * SmartTagViewModelBase, so the view model stores no values itself and these strings are the only
 * link to the report member each property edits.
 */
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Parts.SmartTags {
    public class ReportSmartTagViewModel : SmartTagViewModelBase {
        public ReportSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public object DataSource {
            get { return GetPropertyValue("DataSource"); }
            set { SetPropertyValue("DataSource", value); }
        }
        public object DataMember {
            get { return GetPropertyValue("DataMember"); }
            set { SetPropertyValue("DataMember", value); }
        }
        public object FormattingRules {
            get { return GetPropertyValue("FormattingRules"); }
            set { SetPropertyValue("FormattingRules", value); }
        }
        public object FilterString {
            get { return GetPropertyValue("FilterString"); }
            set { SetPropertyValue("FilterString", value); }
        }
        /// <summary>
        /// Unlike its siblings, this path is dotted, naming DetailCountAtDesignTime under
        /// ReportPrintOptions, and the public name differs from the path, so renaming the property
        /// must leave the string intact.
        /// </summary>
        public object DetailCountAtDesignTime {
            get { return GetPropertyValue("ReportPrintOptions.DetailCountAtDesignTime"); }
            set { SetPropertyValue("ReportPrintOptions.DetailCountAtDesignTime", value); }
        }
        public object ReportUnit {
            get { return GetPropertyValue("ReportUnit"); }
            set { SetPropertyValue("ReportUnit", value); }
        }
        public object Watermark {
            get { return GetPropertyValue("Watermark"); }
            set { SetPropertyValue("Watermark", value); }
        }
        public object StyleSheet {
            get { return GetPropertyValue("StyleSheet"); }
            set { SetPropertyValue("StyleSheet", value); }
        }
    }
}
