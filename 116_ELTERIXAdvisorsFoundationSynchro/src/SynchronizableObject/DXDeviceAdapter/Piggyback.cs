/*
 * Adapter for piggyback devices. Its public Add attaches the given product under this device and
 * returns the result wrapped as an SKU.
 */
using NreAPI;
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal class Piggyback : HierarchicalDeviceAdapter
    {
        #region Ctor
        internal Piggyback(Device piggyback)
            : base(piggyback)
        {

        }
        #endregion

        #region Method(s)
        private Piggyback AddPiggyback(Object productNameOrDeviceAdapter, UInt32 quantity = 1)
        {
            if (String.IsNullOrEmpty(productNameOrDeviceAdapter.ToString()))
            {
                throw new ArgumentNullException();
            }

            Device piggyback = this.TheDevice.ForcedAttach(productNameOrDeviceAdapter.ToString(), 0);
            if (piggyback != null)
            {
                return PiggybackExtensions.AsPiggyback(piggyback);
            }

            return null;
        }

        /// <summary>
        /// An argument whose ToString is empty throws ArgumentNullException. A Device argument is
        /// attached as is, and anything else is attached by its ToString text through ForcedAttach.
        /// A null result from either attach gives null.
        /// </summary>
        private SKU AddSku(Object productNameOrDeviceAdapter, UInt32 quantity = 1)
        {
            if (String.IsNullOrEmpty(productNameOrDeviceAdapter.ToString()))
            {
                throw new ArgumentNullException();
            }

            Device device;
            Device deviceArg = productNameOrDeviceAdapter as Device;
            if (deviceArg != null)
            {
                device = this.TheDevice.Attach(deviceArg);
            }
            else
            {
                device = this.TheDevice.ForcedAttach(productNameOrDeviceAdapter.ToString(), 0);
            }

            if (device != null)
            {
                return SKUExtensionMethods.AsSKU(device);
            }

            return null;
        }

        /// <summary>
        /// A null argument throws before AddSku runs. typeOfObjectToAdd is not consulted, so every
        /// successful add comes back as an SKU.
        /// </summary>
        internal override DeviceAdapter Add(Object productNameOrDeviceAdapter, Type typeOfObjectToAdd = null)
        {
            if (productNameOrDeviceAdapter == null)
            {
                throw new ArgumentNullException();
            }

            return this.AddSku(productNameOrDeviceAdapter);
        }
        #endregion
    }
}
