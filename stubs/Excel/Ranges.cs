// Stand-in for Excel's Range object and what hangs off it (Microsoft.Office.Interop.Excel): a block of cells of
// a sheet kept by ClosedXML (see Workbooks.cs), seen as cells, rows or columns, with Excel's ways of addressing,
// reading and writing values, finding, moving to the end of a block, merging, hiding and copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public partial class RangeClass : Range
    {
        internal enum View { Cells, Rows, Columns }

        internal readonly WorksheetClass Sheet;
        private readonly int r1, c1, r2, c2;
        private readonly View view;

        internal RangeClass(WorksheetClass sheet, int row1, int column1, int row2, int column2, View view = View.Cells)
        {
            Sheet = sheet;
            r1 = Math.Min(row1, row2); r2 = Math.Max(row1, row2);
            c1 = Math.Min(column1, column2); c2 = Math.Max(column1, column2);
            this.view = view;
        }

        private IXLRange Cells1 => Sheet.Content.Range(r1, c1, r2, c2);
        private IEnumerable<IXLCell> EachCell()
        {
            for (int r = r1; r <= r2; r++)
                for (int c = c1; c <= c2; c++)
                    yield return Sheet.Content.Cell(r, c);
        }

        /// <summary>
        /// An address ("A1", "B2:F30", "$A:$F"), two corner cells, a (row, column) pair relative to the top-left
        /// cell, or, for a range of rows or columns, the n-th row or column.
        /// </summary>
        public dynamic this[[Optional] object RowIndex, [Optional] object ColumnIndex]
        {
            get { return Resolve(RowIndex, ColumnIndex); }
            set { ((RangeClass)Resolve(RowIndex, ColumnIndex)).Value2 = value; }
        }

        private RangeClass Resolve(object rowIndex, object columnIndex)
        {
            bool noColumn = columnIndex == null || columnIndex is Missing;
            if (rowIndex is string address)
            {
                RangeClass first = Address(address);
                return noColumn ? first : Bounding(first, columnIndex is string other ? Address(other) : (RangeClass)columnIndex);
            }
            if (rowIndex is RangeClass corner)
                return noColumn ? corner : Bounding(corner, columnIndex is string other ? Address(other) : (RangeClass)columnIndex);
            int i = Convert.ToInt32(rowIndex, CultureInfo.InvariantCulture);
            if (noColumn)
            {
                if (view == View.Rows) return new RangeClass(Sheet, r1 + i - 1, c1, r1 + i - 1, c2);
                if (view == View.Columns) return new RangeClass(Sheet, r1, c1 + i - 1, r2, c1 + i - 1);
                int width = c2 - c1 + 1;
                return Cell(r1 + (i - 1) / width, c1 + (i - 1) % width);
            }
            return Cell(r1 + i - 1, c1 + Convert.ToInt32(columnIndex, CultureInfo.InvariantCulture) - 1);
        }

        private RangeClass Cell(int row, int column)
        {
            if (row < 1 || column < 1 || row > WorksheetClass.MaxRow || column > WorksheetClass.MaxColumn)
                throw ApplicationClass.Error("Application-defined or object-defined error");
            return new RangeClass(Sheet, row, column, row, column);
        }

        private RangeClass Bounding(RangeClass a, RangeClass b)
        {
            return new RangeClass(Sheet, Math.Min(a.r1, b.r1), Math.Min(a.c1, b.c1), Math.Max(a.r2, b.r2), Math.Max(a.c2, b.c2));
        }

        private RangeClass Address(string address)
        {
            string[] parts = address.Replace("$", "").Trim().Split(':');
            int[] first = Parse(parts[0]), last = Parse(parts.Length > 1 ? parts[1] : parts[0]);
            if (first == null || last == null) throw ApplicationClass.Error("Method 'Range' of object '_Worksheet' failed");
            return new RangeClass(Sheet, first[0] == 0 ? 1 : first[0], first[1] == 0 ? 1 : first[1],
                last[0] == 0 ? WorksheetClass.MaxRow : last[0], last[1] == 0 ? WorksheetClass.MaxColumn : last[1]);
        }

        /// <summary>"B12" gives {12, 2}; "B" {0, 2} (whole column); "12" {12, 0} (whole row).</summary>
        private static int[] Parse(string reference)
        {
            int i = 0, column = 0, row = 0;
            while (i < reference.Length && char.IsLetter(reference[i]))
                column = column * 26 + char.ToUpperInvariant(reference[i++]) - 'A' + 1;
            if (i < reference.Length && !int.TryParse(reference.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row)) return null;
            return reference.Length == 0 || column > WorksheetClass.MaxColumn || row > WorksheetClass.MaxRow ? null : new[] { row, column };
        }

        public RangeValue Value => new RangeValue(Values(false));

        public object Value2
        {
            get { return Values(true); }
            set
            {
                // An array is not spread over the block as Excel spreads it. The stub hands the
                // whole value to ToCell for every cell, so each cell gets the same result.
                foreach (IXLCell cell in EachCell()) cell.Value = ToCell(value);
                Sheet.Changed();
            }
        }

        /// <summary>One cell's value, or the block's values as a 1-based array [row, column].</summary>
        private object Values(bool value2)
        {
            if (r1 == r2 && c1 == c2) return FromCell(Sheet.Content.Cell(r1, c1).Value, value2);
            Array data = Array.CreateInstance(typeof(object), new[] { r2 - r1 + 1, c2 - c1 + 1 }, new[] { 1, 1 });
            for (int r = r1; r <= r2; r++)
                for (int c = c1; c <= c2; c++)
                    data.SetValue(FromCell(Sheet.Content.Cell(r, c).Value, value2), r - r1 + 1, c - c1 + 1);
            return data;
        }

        private static object FromCell(XLCellValue v, bool value2)
        {
            switch (v.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return v.GetBoolean();
                case XLDataType.Number: return v.GetNumber();
                case XLDataType.Text: return v.GetText();
                case XLDataType.DateTime: return value2 ? (object)v.GetDateTime().ToOADate() : v.GetDateTime();
                case XLDataType.TimeSpan: return v.GetTimeSpan().TotalDays;
                default: return v.ToString();
            }
        }

        /// <summary>As Excel takes a value put into a cell: text that reads as a number becomes a number.</summary>
        private static XLCellValue ToCell(object value)
        {
            if (value == null || value is Missing) return Blank.Value;
            if (value is string text)
            {
                double number;
                return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number)
                    ? (XLCellValue)number : (XLCellValue)text;
            }
            return XLCellValue.FromObject(value, CultureInfo.CurrentCulture);
        }

        public object Text => Sheet.Content.Cell(r1, c1).GetFormattedString();
        public int Row => r1;
        public int Column => c1;
        public int Count => view == View.Rows ? r2 - r1 + 1 : view == View.Columns ? c2 - c1 + 1 : (r2 - r1 + 1) * (c2 - c1 + 1);
        public Range Rows => new RangeClass(Sheet, r1, c1, r2, c2, View.Rows);
        public Range Columns => new RangeClass(Sheet, r1, c1, r2, c2, View.Columns);
        public Range Cells => new RangeClass(Sheet, r1, c1, r2, c2);

        /// <summary>True when all the rows of the range are hidden.</summary>
        public dynamic Hidden
        {
            // Only rows are read or changed, even on a Columns view or a whole-column address such
            // as "B:B", where the stub hides or shows rows. Excel hides columns for a column range
            // and refuses a range that is not made of entire rows or columns.
            get { return Enumerable.Range(r1, r2 - r1 + 1).All(r => Sheet.Content.Row(r).IsHidden); }
            set
            {
                for (int r = r1; r <= r2; r++)
                    if ((bool)value) Sheet.Content.Row(r).Hide(); else Sheet.Content.Row(r).Unhide();
            }
        }

        /// <summary>True when all the cells are merged, false when none is, null when some are.</summary>
        public dynamic MergeCells
        {
            get
            {
                int merged = EachCell().Count(c => c.IsMerged());
                return merged == 0 ? (object)false : merged == (r2 - r1 + 1) * (c2 - c1 + 1) ? (object)true : null;
            }
            set
            {
                if ((bool)value) Cells1.Merge(); else Cells1.Unmerge();
            }
        }

        public object WrapText
        {
            get { return Cells1.Style.Alignment.WrapText; }
            set { Cells1.Style.Alignment.WrapText = Convert.ToBoolean(value, CultureInfo.InvariantCulture); }
        }

        public object NumberFormat
        {
            get { return Cells1.Style.NumberFormat.Format; }
            set { Cells1.Style.NumberFormat.Format = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        public Borders Borders => new BordersClass(this);
        public Font Font => new FontClass(Cells1);
        public Interior Interior => new InteriorClass(Cells1);

        public object Activate()
        {
            // The stub only records the sheet's active row and column. Nothing is selected or
            // shown on screen, as Excel would do.
            Sheet.ActiveRow = r1;
            Sheet.ActiveColumn = c1;
            return true;
        }

        /// <summary>Copies the cells to the destination range, or to the clipboard as text and an HTML table.</summary>
        public object Copy([Optional] object Destination)
        {
            if (Destination is RangeClass target)
            {
                Cells1.CopyTo(target.Sheet.Content.Cell(target.r1, target.c1));
                target.Sheet.Changed();
                return true;
            }
            StringBuilder text = new StringBuilder(), html = new StringBuilder("<table>");
            for (int r = r1; r <= r2; r++)
            {
                html.Append("<tr>");
                for (int c = c1; c <= c2; c++)
                {
                    string shown = Sheet.Content.Cell(r, c).GetFormattedString();
                    text.Append(shown).Append(c < c2 ? "\t" : "\r\n");
                    html.Append("<td>").Append(SecurityElement.Escape(shown)).Append("</td>");
                }
                html.Append("</tr>");
            }
            html.Append("</table>");
            DataObject data = new DataObject();
            data.SetData(DataFormats.UnicodeText, text.ToString());
            data.SetData(DataFormats.Html, html.ToString());
            Clipboard.SetDataObject(data, true);
            return true;
        }

        /// <summary>Ctrl+arrow from the top-left cell: to the edge of its block of filled cells, or to the next filled cell.</summary>
        public Range get_End(XlDirection Direction)
        {
            bool vertical = Direction == XlDirection.xlDown || Direction == XlDirection.xlUp;
            bool forward = Direction == XlDirection.xlDown || Direction == XlDirection.xlToRight;
            SortedSet<int> filled = vertical ? Sheet.Filled(c1, true) : Sheet.Filled(r1, false);
            int at = vertical ? r1 : c1, limit = forward ? (vertical ? WorksheetClass.MaxRow : WorksheetClass.MaxColumn) : 1;
            int step = forward ? 1 : -1;
            if (filled.Contains(at) && filled.Contains(at + step))
                while (filled.Contains(at + step)) at += step;
            else if (at != limit)
            {
                SortedSet<int> beyond = forward ? filled.GetViewBetween(at + 1, limit) : filled.GetViewBetween(limit, at - 1);
                at = beyond.Count == 0 ? limit : forward ? beyond.Min : beyond.Max;
            }
            return vertical ? Cell(at, c1) : Cell(r1, at);
        }

        /// <summary>
        /// The first cell (after the top-left one, which comes last, as Excel searches) whose shown text is the
        /// text sought (xlWhole) or holds it (xlPart, the default); null when none does. Case is ignored unless asked.
        /// </summary>
        public Range Find(object What, [Optional] object After, [Optional] object LookIn, [Optional] object LookAt,
            [Optional] object SearchOrder, [Optional] XlSearchDirection SearchDirection,
            [Optional] object MatchCase, [Optional] object MatchByte, [Optional] object SearchFormat)
        {
            // After, LookIn, SearchOrder, SearchDirection, MatchByte and SearchFormat are ignored,
            // where Excel honours them. Excel also remembers LookAt and MatchCase between calls,
            // but here each call falls back to xlPart and ignoring case when they are not given.
            string sought = Convert.ToString(What, CultureInfo.CurrentCulture);
            bool whole = LookAt is XlLookAt look && look == XlLookAt.xlWhole;
            StringComparison comparison = MatchCase is bool exact && exact ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            IXLRange block = Sheet.Content.Range(r1, c1, Math.Min(r2, Math.Max(r1, LastUsedRow())), c2);
            List<IXLCell> hits = block.CellsUsed(c => !c.Value.IsBlank && (whole
                ? string.Equals(c.GetFormattedString(), sought, comparison)
                : c.GetFormattedString().IndexOf(sought, comparison) >= 0)).ToList();
            IXLCell hit = hits.FirstOrDefault(c => c.Address.RowNumber != r1 || c.Address.ColumnNumber != c1) ?? hits.FirstOrDefault();
            return hit == null ? null : Cell(hit.Address.RowNumber, hit.Address.ColumnNumber);
        }

        private int LastUsedRow()
        {
            IXLRow last = Sheet.Content.LastRowUsed();
            return last == null ? 1 : last.RowNumber();
        }

        public object AutoFilter(object Field, object Criteria1, XlAutoFilterOperator Operator, object Criteria2, object VisibleDropDown)
        {
            // Operator, Criteria2 and VisibleDropDown are ignored. A call never removes a filter,
            // unlike Excel, where AutoFilter without arguments on a filtered range turns the
            // filter off.
            IXLAutoFilter filter = Cells1.SetAutoFilter();
            if (Criteria1 is string criteria && Field != null && !(Field is Missing))
                filter.Column(Convert.ToInt32(Field, CultureInfo.InvariantCulture)).AddFilter(criteria);
            return true;
        }

        public object BorderAround(object LineStyle, XlBorderWeight Weight, XlColorIndex ColorIndex, object Color)
        {
            // ColorIndex and Color are ignored, unlike Excel, which colours the outline with them.
            // Only the line style and weight reach the cells.
            Cells1.Style.Border.OutsideBorder = BorderClass.Style(LineStyle, Weight);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            if (view == View.Rows) return Enumerable.Range(r1, r2 - r1 + 1).Select(r => new RangeClass(Sheet, r, c1, r, c2)).GetEnumerator();
            if (view == View.Columns) return Enumerable.Range(c1, c2 - c1 + 1).Select(c => new RangeClass(Sheet, r1, c, r2, c)).GetEnumerator();
            return EachCell().Select(c => new RangeClass(Sheet, c.Address.RowNumber, c.Address.ColumnNumber,
                c.Address.RowNumber, c.Address.ColumnNumber)).GetEnumerator();
        }

        internal IEnumerable<IXLCell> CellsOf(Func<int, int, bool> where)
        {
            return EachCell().Where(c => where(c.Address.RowNumber, c.Address.ColumnNumber));
        }

        internal int Top => r1;
        internal int Bottom => r2;
        internal int Left => c1;
        internal int Right => c2;
    }

    /// <summary>
    /// Range.Value: the value of one cell or a 1-based array of the block's values. Read as `Value[dataType]` (only
    /// xlRangeValueDefault: the values themselves), compared with text, and converted as the value it holds.
    /// </summary>
    public sealed class RangeValue : IConvertible
    {
        private readonly object value;
        internal RangeValue(object value) { this.value = value; }

        public object this[[Optional] object RangeValueDataType] => value;

        public static bool operator ==(RangeValue v, string text) => Equals(v?.value as string ?? (v?.value == null ? null : Convert.ToString(v.value, CultureInfo.CurrentCulture)), text);
        public static bool operator !=(RangeValue v, string text) => !(v == text);
        public override bool Equals(object obj) => obj is RangeValue other ? Equals(value, other.value) : Equals(value, obj);
        public override int GetHashCode() => value == null ? 0 : value.GetHashCode();
        public override string ToString() => value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);

        public TypeCode GetTypeCode() => value == null ? TypeCode.Empty : Type.GetTypeCode(value.GetType());
        public bool ToBoolean(IFormatProvider provider) => Convert.ToBoolean(value, provider);
        public byte ToByte(IFormatProvider provider) => Convert.ToByte(value, provider);
        public char ToChar(IFormatProvider provider) => Convert.ToChar(value, provider);
        public DateTime ToDateTime(IFormatProvider provider) => Convert.ToDateTime(value, provider);
        public decimal ToDecimal(IFormatProvider provider) => Convert.ToDecimal(value, provider);
        public double ToDouble(IFormatProvider provider) => Convert.ToDouble(value, provider);
        public short ToInt16(IFormatProvider provider) => Convert.ToInt16(value, provider);
        public int ToInt32(IFormatProvider provider) => Convert.ToInt32(value, provider);
        public long ToInt64(IFormatProvider provider) => Convert.ToInt64(value, provider);
        public sbyte ToSByte(IFormatProvider provider) => Convert.ToSByte(value, provider);
        public float ToSingle(IFormatProvider provider) => Convert.ToSingle(value, provider);
        public string ToString(IFormatProvider provider) => value == null ? "" : Convert.ToString(value, provider);
        public object ToType(Type conversionType, IFormatProvider provider) => conversionType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, conversionType, provider);
        public ushort ToUInt16(IFormatProvider provider) => Convert.ToUInt16(value, provider);
        public uint ToUInt32(IFormatProvider provider) => Convert.ToUInt32(value, provider);
        public ulong ToUInt64(IFormatProvider provider) => Convert.ToUInt64(value, provider);
    }

    public class BordersClass : Borders
    {
        private readonly RangeClass range;
        internal BordersClass(RangeClass range) { this.range = range; }
        /// <summary>
        /// Each access makes a new BorderClass starting from thin, continuous and automatic colour.
        /// Reading a property gives these defaults rather than the sheet's line, as Excel would
        /// give. Setting one property rewrites the lines with the stored defaults of the others.
        /// </summary>
        public Border this[XlBordersIndex Index] => new BorderClass(range, Index);
    }

    /// <summary>The inside horizontal (or vertical) lines of a block: the bottom (right) edges of all but its last row (column).</summary>
    public class BorderClass : Border
    {
        private readonly RangeClass range;
        private readonly XlBordersIndex index;
        private object weight = XlBorderWeight.xlThin, lineStyle = XlLineStyle.xlContinuous, colorIndex = XlColorIndex.xlColorIndexAutomatic;

        internal BorderClass(RangeClass range, XlBordersIndex index) { this.range = range; this.index = index; }

        public object ColorIndex { get { return colorIndex; } set { colorIndex = value; Apply(); } }
        public object LineStyle { get { return lineStyle; } set { lineStyle = value; Apply(); } }
        public object Weight { get { return weight; } set { weight = value; Apply(); } }

        private void Apply()
        {
            XLBorderStyleValues style = Style(lineStyle, (XlBorderWeight)weight);
            bool horizontal = index == XlBordersIndex.xlInsideHorizontal;
            foreach (IXLCell cell in range.CellsOf((r, c) => horizontal ? r < range.Bottom : c < range.Right))
            {
                if (horizontal) cell.Style.Border.BottomBorder = style; else cell.Style.Border.RightBorder = style;
                if (colorIndex is int i && i > 0)
                {
                    if (horizontal) cell.Style.Border.BottomBorderColor = XLColor.FromIndex(i);
                    else cell.Style.Border.RightBorderColor = XLColor.FromIndex(i);
                }
            }
        }

        internal static XLBorderStyleValues Style(object lineStyle, XlBorderWeight weight)
        {
            if (lineStyle is XlLineStyle line && line == XlLineStyle.xlLineStyleNone) return XLBorderStyleValues.None;
            switch (weight)
            {
                case XlBorderWeight.xlHairline: return XLBorderStyleValues.Hair;
                case XlBorderWeight.xlMedium: return XLBorderStyleValues.Medium;
                case XlBorderWeight.xlThick: return XLBorderStyleValues.Thick;
                default: return XLBorderStyleValues.Thin;
            }
        }
    }

    public class FontClass : Font
    {
        private readonly IXLRange range;
        internal FontClass(IXLRange range) { this.range = range; }

        public object Size
        {
            get { return range.Style.Font.FontSize; }
            set { range.Style.Font.FontSize = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
        }

        /// <summary>An OLE colour (0x00BBGGRR), as Excel gives it.</summary>
        public object Color
        {
            get { System.Drawing.Color c = range.Style.Font.FontColor.Color; return (double)(c.R | c.G << 8 | c.B << 16); }
            set
            {
                int ole = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                range.Style.Font.FontColor = XLColor.FromArgb(ole & 0xFF, ole >> 8 & 0xFF, ole >> 16 & 0xFF);
            }
        }
    }

    public class InteriorClass : Interior
    {
        private readonly IXLRange range;
        internal InteriorClass(IXLRange range) { this.range = range; }

        /// <summary>An index of Excel's colour palette; xlColorIndexNone clears the fill.</summary>
        public object ColorIndex
        {
            // A fill set as a colour rather than a palette index reads as xlColorIndexNone, where
            // Excel gives the nearest palette index.
            get { return range.Style.Fill.BackgroundColor.ColorType == XLColorType.Indexed ? (object)range.Style.Fill.BackgroundColor.Indexed : XlColorIndex.xlColorIndexNone; }
            set
            {
                int i = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                range.Style.Fill.BackgroundColor = i < 0 ? XLColor.NoColor : XLColor.FromIndex(i);
            }
        }
    }
}
