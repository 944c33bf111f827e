// Stand-in for values of Infragistics Windows Forms enums that the suite's code names and this stand-in's enums do
// not declare: an empty-row style that shows no empty rows, a gradient aligned to the column, a solid border erased
// before it is drawn, a grid that scrolls its rows freely, and a column style showing a link. The stand-in grid draws
// plainly and scrolls its rows one way, so these are kept and not acted on. The enums are not extended in place, so
// these are static extension members with values past the declared ones.
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

/// <summary>In the global namespace, so the values are found wherever their enum is named.</summary>
public static class InfragisticsEnumValuesOfOtherVersions
{
    extension(EmptyRowStyle)
    {
        public static EmptyRowStyle ShowNone { get { return (EmptyRowStyle)100; } }
    }

    extension(GradientAlignment)
    {
        public static GradientAlignment Col { get { return (GradientAlignment)100; } }
    }

    extension(UIElementBorderStyle)
    {
        public static UIElementBorderStyle SolidAutoErase { get { return (UIElementBorderStyle)100; } }
    }

    extension(ScrollBounds)
    {
        public static ScrollBounds Scroll { get { return (ScrollBounds)100; } }
    }

    extension(ColumnStyle)
    {
        public static ColumnStyle URL { get { return (ColumnStyle)100; } }
    }
}
