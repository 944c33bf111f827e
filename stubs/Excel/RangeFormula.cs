// Stand-in for Excel's Range (Microsoft.Office.Interop.Excel), more of it: formulas and clearing, as the custom
// report wizard (133) writes a template's design rows, kept by ClosedXML.
using System;
using System.Globalization;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public partial class RangeClass
    {
        public object Formula
        {
            get
            {
                IXLCell cell = Sheet.Content.Cell(Top, Left);
                return cell.HasFormula ? "=" + cell.FormulaA1 : (object)cell.GetString();
            }
            set
            {
                string text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
                for (int r = Top; r <= Bottom; r++)
                    for (int c = Left; c <= Right; c++)
                    {
                        IXLCell cell = Sheet.Content.Cell(r, c);
                        if (text.StartsWith("=", StringComparison.Ordinal)) cell.FormulaA1 = text.Substring(1);
                        else cell.Value = text;
                    }
                Sheet.Changed();
            }
        }

        public object Clear()
        {
            Sheet.Content.Range(Top, Left, Bottom, Right).Clear(XLClearOptions.All);
            Sheet.Changed();
            return true;
        }
    }
}
