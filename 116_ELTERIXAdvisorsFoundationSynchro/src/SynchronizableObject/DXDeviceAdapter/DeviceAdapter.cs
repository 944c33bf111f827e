/*
 * Wraps an NreAPI Device so the synchronizer can treat it as an ISynchronizable. It exposes the
 * device's name and vendor, reads and writes named device attributes as strings, and defines
 * identity by the device's ExternalKey. Attribute access goes through the device's Resolve object
 * when one is present, and otherwise through the device itself. Subclasses override the virtual
 * Add and Delete methods, and the base Add overloads return null. The ISynchronizable members hand
 * off to DeviceAdapterSynchronizerUtils, which reads and rewrites attributes through
 * GetAttributeValue and SetAttributeValue.
 */
using ELTERIX.Advisors.Foundation.Synchronizer.Utils.DeviceAdapterUtils;
using NreAPI;
using System;
using ElterixAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    public abstract class DeviceAdapter : ISynchronizable
    {
        internal Device TheDevice { get; private set; }

        public string Name
        {
            get
            {
                return ((IDevice)TheDevice).Name;
            }
        }

        public string Vendor
        {
            get
            {
                return TheDevice.VendorName;
            }
        }

        /// <summary>
        /// The adapter keeps the Device that Device.GetDevice returns for the argument's Index, not
        /// the argument reference itself.
        /// </summary>
        protected DeviceAdapter(Device device)
        {
            TheDevice = Device.GetDevice(((IDevice)device).Index);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Either another adapter or a raw Device is accepted, so an adapter compares equal to
            // the Device it wraps. Any other type, or an adapter with no device, gives false.
            Device device = null;
            if (obj is DeviceAdapter)
            {
                DeviceAdapter deviceAdapter = obj as DeviceAdapter;

                if (deviceAdapter == null || deviceAdapter.TheDevice == null)
                {
                    return false;
                }

                device = deviceAdapter.TheDevice;
            }
            else if (obj is Device)
            {
                device = obj as Device;
            }

            if (device == null)
            {
                return false;
            }

            // Equality compares ExternalKey, and GetHashCode uses the same key.
            return TheDevice.ExternalKey.Equals(device.ExternalKey);

        }

        public override int GetHashCode()
        {
            return TheDevice.ExternalKey.GetHashCode();
        }

        public override string ToString()
        {
            return TheDevice.ToString();
        }

        /// <summary>
        /// Returns string.Empty when the attribute does not exist, so callers cannot tell a missing
        /// attribute from an empty one.
        /// </summary>
        public string GetAttributeValue(string attributeName)
        {
            NreAPI.Attribute theAttribute = null;

            if (this.TheDevice.Resolve != null)
            {
                theAttribute = this.TheDevice.Resolve.GetAttribute(attributeName);
            }
            else
            {
                theAttribute = this.TheDevice.GetAttribute(attributeName);
            }

            if (theAttribute == null)
            {
                return string.Empty;
            }

            return theAttribute.SafeValue.ToString();
        }

        /// <summary>
        /// A null value is stored as an empty string, and any other value is stored through
        /// ToString. The named attribute has to exist, because the lookup result is assigned to
        /// directly.
        /// </summary>
        internal void SetAttributeValue(string attributeName, Object value)
        {
            if (value == null)
            {
                value = string.Empty;
            }

            if (this.TheDevice.Resolve != null)
            {
                this.TheDevice.Resolve.GetAttribute(attributeName).Value = value.ToString();
            }
            else
            {
                this.TheDevice.GetAttribute(attributeName).Value = value.ToString();
            }
        }

        internal virtual DeviceAdapter Add(string catalogNumber, string vendor)
        {
            // Since the API is generic enough we can assume that add is "global"
            return null;
        }

        internal virtual DeviceAdapter Add(Object productNameOrDeviceAdapter, Type typeOfObjectToAdd = null)
        {
            // Since the API is generic enough we can assume that add is "global"
            return null;
        }

        /// <summary>
        /// Removes this device from its hierarchy (parent)
        /// </summary>
        /// <param name="isForceRemove">When this parameter is false - then only non-mandatory components will be removed</param>
        /// <returns></returns>
        internal virtual Boolean Delete(Boolean isForceRemove = false)
        {
            return TheDevice.Remove(isForceRemove);
        }

        /// <summary>
        /// Besides returning the path, the helper writes the adjusted path back into the device
        /// attribute.
        /// </summary>
        String ISynchronizable.GetBaseObjectAssemblyPath()
        {
            return DeviceAdapterSynchronizerUtils.GetAssemblyPathFromDeviceAttribute(this);
        }

        Type ISynchronizable.GetBaseObjectType(string assemblyPath)
        {
            return DeviceAdapterSynchronizerUtils.GetTypeFromDeviceAttribute(this, assemblyPath);
        }
    }
}
