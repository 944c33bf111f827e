/*
 * Orders grid cells by the value in a named column of each cell's row, not by the cell's own
 * value. Strings, ints and Booleans are compared by type, and any other value type counts as
 * equal.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SoldaLin.Validation
{
    public class ColumnComparer: IComparer
    {
        String _columnName;
        public ColumnComparer(String columnName)
        {
            _columnName = columnName;
        }
        public int Compare(object x, object y)
        {
            UltraGridCell cx = ((UltraGridCell)x);
            UltraGridCell cy = ((UltraGridCell)y);
            // Empty keys (null or DBNull) sort before any value.
            object vx = cx.Row.Cells[_columnName].Value;
            object vy = cy.Row.Cells[_columnName].Value;
            bool ex = vx == null || vx is DBNull;
            bool ey = vy == null || vy is DBNull;
            if (ex || ey)
            {
                return ex == ey ? 0 : (ex ? -1 : 1);
            }
            // The type is taken from x only; y's value is cast to the same type.
            if (cx.Row.Cells[_columnName].Value is string)
            {
                return string.Compare((string)cx.Row.Cells[_columnName].Value, (string)cy.Row.Cells[_columnName].Value);
            }
            if (cx.Row.Cells[_columnName].Value is int)
            {
                // Both ints widen to decimal, so 3 against 7 gives a negative result.
                return Decimal.Compare((int)cx.Row.Cells[_columnName].Value, (int)cy.Row.Cells[_columnName].Value);
            }
            if (cx.Row.Cells[_columnName].Value is Boolean)
            {
                bool bV1 = (bool)cx.Row.Cells[_columnName].Value;
                bool bV2 = (bool)cy.Row.Cells[_columnName].Value;
                // False sorts before true: false against true returns -1, true against false
                // returns 1.
                if (bV1 == bV2)
                {
                    return 0;
                }
                else if (bV1)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            // Values of any other type, such as double or DateTime, keep their relative order
            // unknown to the sort, since they all compare as equal.
            return 0;
        }
    }
}
