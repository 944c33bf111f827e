using System;
using NreAPI;

namespace Solbetia.Client.CompositionHost
{
    /// <summary>
    /// IDevice is a simple interface for accessing a device entity.
    /// It's purpose is to decouple passing NreAPI.Device around so that services that do not
    /// need to know about the representation are isolated. Also, IDevice allows for an abstraction
    /// on top of the NreAPI.Device type which allows for a wide range of uses in the future. This
    /// is due to the fact that NreAPI.Device is a static representations of devices in an installation.
    /// That means that it was defined at a specific point in time with text file and nothing more. In this
    /// day and age IDevice could encapsulate NreAPI.Device for a specific point in time AND also provide
    /// a means of querying networks DAP layer for device information and so on.
    /// </summary>
    public interface IDevice
    {
        #region Properties
        /// <summary>
        /// Retrieves the source device (NreAPI.Device) that this instance encapsulates.
        /// </summary>
        NreAPI.Device SourceDevice { get; }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        String Name { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Retrieves an attribute value.
        /// </summary>
        object GetAttribute(String attributeName);

        /// <summary>
        /// Sets an attribute value.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="value">The value of the attribute.</param>
        void SetAttribute(String attributeName, Object value);
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Attaches a new device.
        /// </summary>
        /// <param name="deviceType">The type of new device.</param>
        IDevice Attach(String deviceType);

        /// <summary>
        /// Finds a device with the specified name relative to the current instance.
        /// </summary>
        /// <param name="name">The name of the device to find.</param>
        IDevice Find(String name);

        /// <summary>
        /// Removes the device.
        /// </summary>
        void Remove(bool forceRemove = true);
        #endregion

    }
}
