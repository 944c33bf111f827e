// Stands in for DevExpress.Xpf.Charts.ChartControl: a chart only draws, so it is a plain control here.
using System.Windows.Controls;

namespace DevExpress.Xpf.Charts
{
    public class ChartControl : Control
    {
    }
}
