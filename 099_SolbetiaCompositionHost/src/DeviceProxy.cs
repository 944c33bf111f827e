/*
 * Puts a device object behind IDevice. Attribute access goes through the device's named
 * attributes, while property access uses reflection on the device's runtime type. Attach and Find
 * wrap the devices they return in new proxies, so callers keep working through IDevice.
 */
using System;
using System.Reflection;

using ElterixAPI;
using NreAPI;

namespace Solbetia.CompositionHost
{
    public class DeviceProxy : IDevice
    {
        private Device _device;

        /// <summary>
        /// A null device is rejected, so every member can dereference _device.
        /// </summary>
        public DeviceProxy(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            _device = device;
        }

        public Device SourceDevice
        {
            get { return _device; }
        }

        public string Name
        {
            get { return _device.Name; }
        }

        public IDevice GetScopeDevice()
        {
            throw new NotImplementedException();
        }

        public object GetAttribute(string attributeName)
        {
            return _device.GetAttribute(attributeName).SafeValue;
        }

        public void SetAttribute(string attributeName, object value)
        {
            _device.GetAttribute(attributeName).Value = value;
        }

        public IDevice Attach (string deviceType)
        {
			return new DeviceProxy(_device.Attach(deviceType));
        }

        public object GetProperty (string propertyName)
        {
            // Looks up a public property by exact name on the concrete device type. A missing name
            // throws RuntimeModelGenerationException rather than returning null.
            PropertyInfo pi = _device.GetType().GetProperty(propertyName);
            if (pi == null)
            {
                throw new RuntimeModelGenerationException(string.Format("Property {0} was not found on the device.", propertyName));
            }

            return pi.GetValue(_device, null);
        }

        public void SetProperty (string propertyName, object value)
        {
            PropertyInfo pi = _device.GetType().GetProperty(propertyName);
            if (pi == null)
            {
                throw new RuntimeModelGenerationException(string.Format("Property {0} was not found on the device.", propertyName));
            }

            // The value is assigned as given, so it must already fit the property's type;
            // ModelBase.SetProperty passes a string or a converter result.
            pi.SetValue(_device, value, null);
        }

        /// <summary>
        /// Unlike GetProperty and SetProperty, these checks report a missing property as false
        /// instead of throwing.
        /// </summary>
        public bool IsPropertyExist (string propertyName)
        {
            PropertyInfo pi = _device.GetType().GetProperty(propertyName);
            return pi != null;
        }

        public bool IsPropertyReadable(string propertyName)
        {
            PropertyInfo pi = _device.GetType().GetProperty(propertyName);
            
            return pi != null && pi.CanRead;
        }

        public bool IsPropertyWriteable(string propertyName)
        {
            PropertyInfo pi = _device.GetType().GetProperty(propertyName);
            return pi != null && pi.CanWrite;
        }

        public IDevice Find(string name)
        {
			// If the device finds nothing and returns null, the proxy constructor throws
			// ArgumentNullException.
			return new DeviceProxy(_device.Find(name));
        }

		#region IDevice Members

		/// <summary>
		/// forceRemove is accepted but not passed on to the device.
		/// </summary>
		public void Remove(bool forceRemove = true)
		{
			_device.Remove();
		}

		#endregion
	}
}
