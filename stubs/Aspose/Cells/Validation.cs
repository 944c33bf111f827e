// Stand-in for Aspose.Cells.Validation: a data validation rule (a list to pick from, or a custom formula) over
// its areas; written to the ClosedXML sheet when the workbook is saved.
using System.Collections;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Validation
    {
        public ArrayList AreaList { get; } = new ArrayList();
        public ValidationType Type { get; set; }
        public ValidationAlertType AlertStyle { get; set; } = ValidationAlertType.Stop;
        public OperatorType Operator { get; set; }
        public string Formula1 { get; set; }
        public string Formula2 { get; set; }
        public bool IgnoreBlank { get; set; }
        public bool InCellDropDown { get; set; }
        public string InputTitle { get; set; }
        public string InputMessage { get; set; }
        public string ErrorTitle { get; set; }
        public string ErrorMessage { get; set; }
        public bool ShowInput { get; set; }
        public bool ShowError { get; set; }

        internal Validation Clone()
        {
            var v = (Validation)MemberwiseClone();
            v.AreaList.Clear();
            v.AreaList.AddRange(AreaList);
            return v;
        }

        internal void Apply(IXLWorksheet sheet)
        {
            if (Type != ValidationType.List && Type != ValidationType.Custom) return;
            foreach (CellArea a in AreaList.Cast<CellArea>())
            {
                IXLDataValidation dv = sheet.Range(a.StartRow + 1, a.StartColumn + 1, a.EndRow + 1, a.EndColumn + 1).CreateDataValidation();
                // A list given by its items is written quoted, as Excel stores it; a reference stays as it is.
                if (Type == ValidationType.List)
                    dv.List(Formula1 != null && !Formula1.StartsWith("=") ? "\"" + Formula1 + "\"" : Formula1, InCellDropDown);
                else
                    dv.Custom(Formula1);
                dv.IgnoreBlanks = IgnoreBlank;
                dv.ShowInputMessage = ShowInput;
                dv.ShowErrorMessage = ShowError;
                dv.InputTitle = InputTitle ?? "";
                dv.InputMessage = InputMessage ?? "";
                dv.ErrorTitle = ErrorTitle ?? "";
                dv.ErrorMessage = ErrorMessage ?? "";
                dv.ErrorStyle = AlertStyle == ValidationAlertType.Stop ? XLErrorStyle.Stop
                              : AlertStyle == ValidationAlertType.Warning ? XLErrorStyle.Warning : XLErrorStyle.Information;
            }
        }
    }
}
