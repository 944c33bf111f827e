// Stand-in for Infragistics.Win.DrawPhase (Infragistics Windows Forms): the steps of drawing an
// element that a draw filter may take over.
using System;

namespace Infragistics.Win
{
    [Flags]
    public enum DrawPhase
    {
        None = 0,
        BeforeDrawElement = 1,
        BeforeDrawBackColor = 2,
        BeforeDrawBorders = 4,
        BeforeDrawForeground = 8,
        AfterDrawElement = 16,
        BeforeDrawFocus = 32
    }
}
