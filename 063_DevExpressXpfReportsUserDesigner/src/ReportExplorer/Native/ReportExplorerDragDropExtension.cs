/*
 * Extension methods that decide what a report control allows in the report explorer. They check
 * whether it can be dragged and whether a style or formatting rules can be assigned to it. The
 * assignment checks require the relevant property to exist and be browsable according to
 * TypeDescriptor.
 */
using System.ComponentModel;
using DevExpress.Internal;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public static class ReportExplorerDragDropExtension {
        public static bool CanDragInReportExplorer(this XRControl xrControl) {
            // Bands, cross-band controls and detail report bands are never draggable.
            if(xrControl is Band || xrControl is XRCrossBandControl || xrControl is DetailReportBand)
                return false;
            XRTableRow xrTableRow = xrControl as XRTableRow;
            if (xrTableRow != null)
                return xrTableRow.Table.Rows.Count > 1;
            XRTableCell xrTableCell = xrControl as XRTableCell;
            return xrTableCell == null || xrTableCell.Row.Cells.Count > 1;
        }
        public static bool CanAssignStyle(this XRControl control) {
            if(!CanAssignStyleBase(control))
                return false;
            // Requires both Styles on the control and Style on its styles object to be browsable.
            PropertyDescriptor styleProperty = TypeDescriptor.GetProperties(control.Styles)[ExpressionHelper.GetPropertyName<XRControl.XRControlStyles, XRControlStyle>(x => x.Style)];
            return styleProperty != null && ((BrowsableAttribute)styleProperty.Attributes[typeof(BrowsableAttribute)]).Browsable;
        }
        public static bool CanAssignRule(this XRControl control) {
            PropertyDescriptor rulesProperty = TypeDescriptor.GetProperties(control)["FormattingRules"];
            return rulesProperty != null && ((BrowsableAttribute)rulesProperty.Attributes[typeof(BrowsableAttribute)]).Browsable;
        }
        static bool CanAssignStyleBase(XRControl control) {
            PropertyDescriptor stylesProperty = TypeDescriptor.GetProperties(control)["Styles"];
            return stylesProperty != null && ((BrowsableAttribute)stylesProperty.Attributes[typeof(BrowsableAttribute)]).Browsable;
        }
    }
}
