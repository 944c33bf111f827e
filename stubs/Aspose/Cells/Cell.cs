// Stand-in for Aspose.Cells.Cell: one cell of a ClosedXML sheet (0-based row and column): its value, formula,
// style, merge and conditional formats.
using System;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Cell
    {
        private readonly Worksheet sheet;

        internal Cell(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet; Row = row; Column = column;
        }

        internal IXLCell XL => sheet.Sheet.Cell(Row + 1, Column + 1);

        public int Row { get; }
        public int Column { get; }

        /// <summary>The A1 name of the cell.</summary>
        public string Name => CellArea.ColumnName(Column) + (Row + 1).ToString(CultureInfo.InvariantCulture);

        /// <summary>Text, a double, a boolean or a date; a formula cell gives its result; null when empty.</summary>
        public object Value
        {
            get { return ToObject(XL); }
            set { PutValue(value); }
        }

        internal static object ToObject(IXLCell cell)
        {
            XLCellValue v;
            try { v = cell.Value; }
            catch (Exception) { v = cell.CachedValue; }
            if (v.IsBlank) return null;
            if (v.IsNumber && IsDateFormat(cell.Style.NumberFormat)) return DateTime.FromOADate(v.GetNumber());
            if (v.IsNumber) return v.GetNumber();
            if (v.IsBoolean) return v.GetBoolean();
            if (v.IsDateTime) return v.GetDateTime();
            if (v.IsText) return v.GetText();
            return v.ToString(CultureInfo.InvariantCulture);
        }

        // A number shown as a date (built-in date formats 14-22, 45-47, or a format of day, month, year or hour
        // parts) reads as a date, as Aspose reads it.
        private static bool IsDateFormat(IXLNumberFormat format)
        {
            int id = format.NumberFormatId;
            if ((id >= 14 && id <= 22) || (id >= 45 && id <= 47)) return true;
            string f = System.Text.RegularExpressions.Regex.Replace(format.Format ?? "", "\\[^\\]]*\\]|\"[^\"]*\"", "");
            return f.IndexOfAny(new[] { 'd', 'm', 'y', 'h', 'D', 'M', 'Y', 'H' }) >= 0 && f.IndexOfAny(new[] { '0', '#' }) < 0;
        }

        /// <summary>The value as text; empty for a cell with no value.</summary>
        public string StringValue => Convert.ToString(Value, CultureInfo.InvariantCulture) ?? string.Empty;

        /// <summary>The value as an integer; as in Aspose, a cell that holds no number throws.</summary>
        public int IntValue
        {
            get
            {
                object v = Value;
                if (v is double d) return (int)d;
                throw new InvalidOperationException("Cell " + Row + "," + Column + " does not hold a number.");
            }
        }

        public CellValueType Type
        {
            get
            {
                object v = Value;
                return v == null ? CellValueType.IsNull : v is double ? CellValueType.IsNumeric : v is bool ? CellValueType.IsBool
                     : v is DateTime ? CellValueType.IsDateTime : XL.Value.IsError ? CellValueType.IsError : CellValueType.IsString;
            }
        }

        /// <summary>Puts a value as it is given: a string stays text, numbers stay numbers; null empties the cell.</summary>
        public void PutValue(object value)
        {
            IXLCell cell = XL;
            switch (value)
            {
                case null: cell.Value = Blank.Value; break;
                case string s: cell.Value = s; break;
                case bool b: cell.Value = b; break;
                case DateTime d: cell.Value = d; break;
                case IConvertible n when !(value is char): cell.Value = n.ToDouble(CultureInfo.InvariantCulture); break;
                default: cell.Value = Convert.ToString(value, CultureInfo.InvariantCulture); break;
            }
        }

        public bool IsFormula => XL.HasFormula;

        /// <summary>The formula with its "=", null for a cell without one.</summary>
        public string Formula
        {
            get { return XL.HasFormula ? "=" + XL.FormulaA1 : null; }
            set { XL.FormulaA1 = Strip(value); }
        }

        public string R1C1Formula
        {
            get { return XL.HasFormula ? "=" + XL.FormulaR1C1 : null; }
            set { XL.FormulaR1C1 = Strip(value); }
        }

        private static string Strip(string formula) => formula != null && formula.StartsWith("=") ? formula.Substring(1) : formula;

        public bool IsMerged => XL.IsMerged();

        public Range GetMergedRange()
        {
            IXLRange r = XL.MergedRange();
            if (r == null) return null;
            var a = r.RangeAddress;
            return new Range(sheet, a.FirstAddress.RowNumber - 1, a.FirstAddress.ColumnNumber - 1, r.RowCount(), r.ColumnCount());
        }

        /// <summary>A copy of the cell's style: changes reach the cell through SetStyle.</summary>
        public Style GetStyle() => new Style(XL.Style);

        public void SetStyle(Style style) => XL.Style = style.Holder.Style;

        /// <summary>The conditional formats of the sheet that cover the cell, or null.</summary>
        public FormatConditionCollection GetFormatConditions() =>
            sheet.ConditionalFormattings.Items.FirstOrDefault(f => f.Covers(Row, Column));

        /// <summary>Copies value, formula and style of another cell.</summary>
        public void Copy(Cell source) => XL.CopyFrom(source.XL);

        public override string ToString() => StringValue;
    }
}
