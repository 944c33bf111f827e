// Stand-in for Infragistics.Win.UltraWinGrid.SiblingRow (Infragistics Windows Forms): which sibling of a row.
namespace Infragistics.Win.UltraWinGrid
{
    public enum SiblingRow
    {
        First,
        Last,
        Next,
        Previous
    }
}
