using System;
using System.Collections.Generic;
using NreAPI;
using ElterixAPI;

namespace Solbetia.Client.CompositionHost
{
    /// <summary>
    /// DeviceProxy is an object that wrap the Device object. It prevents client
    /// to accessed directly to Device object that can cause many undesirable effects.
    /// It only supports basic devices operations.
    /// Complex operations are delegated to ModelObject.
    /// 
    /// Sample of operations not supported by DeviceProxy
    ///
    /// MoveNextSibling, MovePrevSibling, BreakBackLink(up engines), SetClientDataValue
    /// </summary>
    public class DeviceProxy : IDevice
    {
        Device _device;

        /// <summary>
        /// The device is required; every member forwards to it without a null check.
        /// </summary>
        public DeviceProxy( Device device )
        {
            if( device == null )
            {
                throw new ArgumentNullException("device");
            }

            _device = device;
        }

        public Device SourceDevice { get { return _device; } }

        #region IDevice Members

        public string Name
        {
            get { return _device.Name; }
        }

        /// <summary>
        /// SafeValue is read straight off the result, so the attribute lookup must return an object
        /// for this name.
        /// </summary>
        public object GetAttribute(string attributeName)
        {
            // Return the value of attribute as string
            return _device.GetAttribute(attributeName).SafeValue;
        }

        /// <summary>
        /// The value is always stored as its ToString() text, and a null value throws here.
        /// </summary>
        public void SetAttribute(string attributeName, object value)
        {
            // Scopename is not requiered
            _device.SetAttributeValue(null, attributeName, value.ToString());
        }

        /// <summary>
        /// A null result from Attach or Find throws ArgumentNullException from the proxy
        /// constructor instead of returning null.
        /// </summary>
        public IDevice Attach(string deviceType)
        {
            return new DeviceProxy( _device.Attach( deviceType ) );
        }

        public IDevice Find(string name)
        {
            return new DeviceProxy(_device.Find(name));
        }

        /// <summary>
        /// forceRemove is not passed on; the device is removed the same way whatever its value.
        /// </summary>
        public void Remove(bool forceRemove = true)
        {
            _device.Remove();
        }

        #endregion

    }
}
