// Stands in for the bands and reports of DevExpress.XtraReports.UI: the band kinds and the order they print in
// (the weighting factor), group bands with their level, the report with its data source, data member, filter and
// data binding mode, and a detail report band; the interactive sorting options of a control.
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Data.Filtering;

namespace DevExpress.XtraReports.UI
{
    /// <summary>The band kinds in the order a report prints them.</summary>
    public enum BandKind
    {
        TopMargin,
        ReportHeader,
        PageHeader,
        GroupHeader,
        Detail,
        DetailReport,
        GroupFooter,
        ReportFooter,
        PageFooter,
        BottomMargin,
        SubBand
    }

    public enum DataBindingMode
    {
        Bindings,
        Expressions,
        ExpressionsAdvanced
    }

    public static class DataBindingModeExtensions
    {
        /// <summary>True where the report binds through legacy data bindings rather than expressions.</summary>
        public static bool HasBindings(this DataBindingMode mode)
        {
            return mode == DataBindingMode.Bindings;
        }
    }

    public abstract class Band : XRControl
    {
        internal const int KindStep = 1000;
        internal const int LevelBase = 500;

        public abstract BandKind BandKind { get; }

        /// <summary>Where the band sorts among its report's bands: a lower factor prints first.</summary>
        public virtual int GetWeightingFactor()
        {
            return (int)BandKind * KindStep + LevelBase;
        }
    }

    public abstract class GroupBand : Band
    {
        public int Level { get; set; }
    }

    public class GroupHeaderBand : GroupBand
    {
        public override BandKind BandKind
        {
            get { return BandKind.GroupHeader; }
        }

        public override int GetWeightingFactor()
        {
            return GetWeightingFactor(Level);
        }

        /// <summary>Outer groups (higher levels) print their headers first.</summary>
        public static int GetWeightingFactor(int level)
        {
            return (int)BandKind.GroupHeader * KindStep + LevelBase - level;
        }
    }

    public class GroupFooterBand : GroupBand
    {
        public override BandKind BandKind
        {
            get { return BandKind.GroupFooter; }
        }

        public override int GetWeightingFactor()
        {
            return GetWeightingFactor(Level);
        }

        /// <summary>Inner groups (lower levels) print their footers first.</summary>
        public static int GetWeightingFactor(int level)
        {
            return (int)BandKind.GroupFooter * KindStep + LevelBase + level;
        }
    }

    /// <summary>A report or a detail report: a band with its own data, the context its controls' fields are read in.</summary>
    public abstract class XtraReportBase : Band, IDataContainerBase2, IDisplayNamePropertyContainer
    {
        public object DataSource { get; set; }

        public string DataMember { get; set; }

        public string FilterString { get; set; }

        public override BandKind BandKind
        {
            get { return BandKind.DetailReport; }
        }

        /// <summary>The data source of this report, or of the report around it when it has none.</summary>
        public object GetEffectiveDataSource()
        {
            if (DataSource != null) return DataSource;
            XtraReportBase outer = Parent == null ? null : Parent.Report;
            return outer == null ? null : outer.GetEffectiveDataSource();
        }

        /// <summary>The data member of this report; a detail report without a data source of its own reads it
        /// below the data member of the report around it.</summary>
        public string GetEffectiveDataMember()
        {
            XtraReportBase outer = Parent == null ? null : Parent.Report;
            if (DataSource != null || outer == null) return DataMember ?? string.Empty;
            string outerMember = outer.GetEffectiveDataMember();
            if (string.IsNullOrEmpty(outerMember)) return DataMember ?? string.Empty;
            return string.IsNullOrEmpty(DataMember) ? outerMember : outerMember + "." + DataMember;
        }

        /// <summary>Field names are shown as they are: the stand-in has no display names of its own.</summary>
        public string GetDisplayName(string dataMember)
        {
            return dataMember;
        }

        /// <summary>The expression as it is stored; throws where it does not parse.</summary>
        public string GetRealPropertyValue(string displayValue)
        {
            if (!string.IsNullOrWhiteSpace(displayValue) && CriteriaOperator.TryParse(displayValue) == null)
                throw new System.ArgumentException("Invalid expression: " + displayValue);
            return displayValue;
        }
    }

    public class XtraReport : XtraReportBase
    {
        public DataBindingMode DataBindingMode { get; set; }
    }

    public class DetailReportBand : XtraReportBase
    {
    }

    /// <summary>Interactive sorting of a control: the band it sorts and the field it sorts by.</summary>
    public class SortingOptions
    {
        public Band TargetBand { get; set; }

        public string FieldName { get; set; }
    }
}
