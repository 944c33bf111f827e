using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Diagnostics.CodeAnalysis;

namespace EADGUI
{
    /// <summary>
    /// The IComparer compares two objects and determines which should appear 
    /// first when sorting a column
    /// </summary>
    internal abstract class UltraGridSortComparer : IComparer
    {
        #region Compare(object x, object y)

        /// <summary>
        /// Compares two objects and returns a value indicating whether
        /// one is less than, equal to, or greater than the other
        /// </summary>
        /// <param name="x">The first object to compare</param>
        /// <param name="y">The second object to compare</param>
        /// <returns>
        /// A negative integer, if x precedes y in the 
        /// sort order; zero, if x occurs in the same position as y; 
        /// or a positive integer, x follows y in the sort order.
        /// </returns>
        int IComparer.Compare(object x, object y)
        {
            // The cast throws InvalidCastException if the grid hands over anything but cells, so
            // this comparer only suits a column's SortComparer.
            UltraGridCell cell1 = (UltraGridCell)x;
            UltraGridCell cell2 = (UltraGridCell)y;

            // Sorting goes by the displayed text, so formatted numbers and dates compare as
            // strings unless a subclass parses them.
            return CompareCells(cell1.Text, cell2.Text);
        }

        #endregion Compare
		
        #region CompareCells
        /// <summary>
        /// Must return negative, zero or positive as the two texts order, and must be consistent or
        /// the grid sort order is undefined.
        /// </summary>
        protected abstract int CompareCells(string firstCellStr, string secondCellStr);
        #endregion CompareCells
    }
}
