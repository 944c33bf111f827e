// Stands in for helpers of DevExpress.XtraReports.Native that 063 (DevExpress.Xpf.Reports.UserDesigner) calls: the
// report parameters shown as a data source, data member paths joined under a prefix, data members written as
// expression operands, field names fitted to the expression text, and the report localizer's captions.
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Native
{
    public static class EmbeddedFieldsHelper
    {
        /// <summary>The member under the data source name, joined by a dot; either part may be empty.</summary>
        public static string GetDataMember(string dataSourceName, string dataMember)
        {
            if (string.IsNullOrEmpty(dataSourceName)) return dataMember;
            if (string.IsNullOrEmpty(dataMember)) return dataSourceName;
            return dataSourceName + "." + dataMember;
        }
    }
}

namespace DevExpress.XtraReports.Native.Parameters
{
    /// <summary>The report's parameters offered as one data source in the field list.</summary>
    public class ParametersDataSource
    {
        public ParametersDataSource()
        {
            Parameters = new List<object>();
        }

        public IList<object> Parameters { get; private set; }
    }
}

namespace DevExpress.XtraReports.Native.ExpressionEditor
{
    /// <summary>Fits a field name to the expression text being edited. The stand-in inserts the name as it is.</summary>
    public class FieldNameHelper
    {
        public FieldNameHelper(string text)
        {
        }

        public string GetFieldName(string name, int caretPosition)
        {
            return name;
        }
    }
}

namespace DevExpress.XtraReports.Expressions.Native
{
    public static class ExpressionBindingHelper
    {
        private const string ParametersPrefix = "Parameters.";

        /// <summary>A data member as an expression operand: a parameter as ?name, a field in brackets.</summary>
        public static string NormalizeDataMember(string dataMember)
        {
            if (string.IsNullOrEmpty(dataMember) || dataMember.StartsWith("?") || (dataMember.StartsWith("[") && dataMember.EndsWith("]")))
                return dataMember;
            if (dataMember.StartsWith(ParametersPrefix))
                return "?" + dataMember.Substring(ParametersPrefix.Length);
            return "[" + dataMember + "]";
        }

        /// <summary>As above, with the member taken relative to the data member of the report that holds the control.</summary>
        public static string NormalizeDataMember(string dataMember, XRControl control)
        {
            XtraReportBase report = control == null ? null : control.Report;
            string context = report == null ? null : report.GetEffectiveDataMember();
            if (!string.IsNullOrEmpty(context) && dataMember != null && dataMember.StartsWith(context + "."))
                dataMember = dataMember.Substring(context.Length + 1);
            return NormalizeDataMember(dataMember);
        }
    }
}

namespace DevExpress.XtraReports.Localization
{
    public enum ReportStringId
    {
        ExpressionEditor_Fields_Caption,
        ExpressionEditor_ReportItems_Caption,
        ExpressionEditor_Values_Caption
    }

    public static class ReportLocalizer
    {
        private static readonly Dictionary<ReportStringId, string> strings = new Dictionary<ReportStringId, string>
        {
            { ReportStringId.ExpressionEditor_Fields_Caption, "Fields" },
            { ReportStringId.ExpressionEditor_ReportItems_Caption, "Report Items" },
            { ReportStringId.ExpressionEditor_Values_Caption, "Constants" }
        };

        public static string GetString(ReportStringId id)
        {
            string value;
            return strings.TryGetValue(id, out value) ? value : id.ToString();
        }
    }
}
