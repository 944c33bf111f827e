// Stand-in for Infragistics.Win.UltraWinTabControl.UltraTabControl (Infragistics Windows Forms): a tab control.
// The parts name its namespace only; the standard tab control stands for it.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabControl : TabControl
    {
    }
}
