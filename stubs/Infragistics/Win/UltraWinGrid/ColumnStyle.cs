// Stand-in for Infragistics.Win.UltraWinGrid.ColumnStyle (Infragistics Windows Forms): the editor of a column's cells.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ColumnStyle
    {
        Default,
        Edit,
        EditButton,
        CheckBox,
        TriStateCheckBox,
        DropDown,
        DropDownList,
        DropDownValidate,
        Button,
        DropDownCalendar,
        Date,
        DateTime,
        Integer,
        Double,
        Currency
    }
}
