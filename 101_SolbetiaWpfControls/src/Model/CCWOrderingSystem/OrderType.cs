/*
 * Two order-information kinds numbered 1 and 2, with nothing at zero.
 */
namespace Solbetia.WpfControls.Model.CCWOrderingSystem
{
    public enum OrderType
    {
        ORDER_INFO_TYPE_CCW = 1,
        ORDER_INFO_TYPE_CCW_BUILDPRICE = 2
    }
}
