/*
 * Device-data contract: a string-keyed map of DeviceData is filled from a device list before the
 * hash load and then updated with data from responses.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using ElterixAPI;
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    public interface IDeviceDeviceDataManager
    {
        /// <summary>
        /// A ConcurrentDictionary allows reads and writes from several threads.
        /// </summary>
        ConcurrentDictionary<string, DeviceData> DevicesMap { get; }

        bool InitDevicesMapBeforeGetHash(List<NreAPI.Device> devices);

        void UpdateDevicesWithDataFromResponse();

        void UpdateDeviceWithRefCode(DeviceData devData);

        string GetCiscoProductPathFromDevice(NreAPI.Device dev, bool islistBomResponse);
    }
}
