/*
 * Wraps a Device as a new SKU adapter; a null device gives null.
 */
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal static class SKUExtensionMethods
    {
        internal static SKU AsSKU(this Device sku)
        {
            if (sku == null)
            {
                return null;
            }

            return new SKU(sku);
        }
    }
}
