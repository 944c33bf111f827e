/*
 * MeasurePixelSnapper subclass with no members; inherits all snapping behaviour unchanged.
 */
using DevExpress.Xpf.Core;

namespace Solbetia.WpfControls.Base.Core
{
    public class ElterixMeasurePixelSnapper : MeasurePixelSnapper
    {
    }
}
