/*
 * Subclass of the DevExpress ChartControl that adds no members of its own.
 */
using DevExpress.Xpf.Charts;

namespace Solbetia.WpfControls.Base.Charts
{
    public class ElterixChartControl : ChartControl
    {
    }
}
