/*
 * Holds the state of one device's request: its GUID map key, the device, the request XML, whether
 * the list-BOM form was used, and the returned product-path-to-reference map. The constructors
 * each fill a different subset; anything not passed keeps its default of null or false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using NreAPI;

namespace CiscoHashCodeHelper
{
    public class DeviceData
    {
        public DeviceData()
        {
        }
        public DeviceData(string Guid)
        {
            this.GUID = Guid;
        }
        public DeviceData(Device device)
        {
            this.WorkingDevice = device;
        }

        public DeviceData(string Guid, Device device) 
        {
            this.GUID = Guid;
            this.WorkingDevice = device;
        }
        public DeviceData(string Guid, Device device, bool listBom)
        {
            this.GUID = Guid;
            this.WorkingDevice = device;
            this.IsListBom = listBom;
        }

        public DeviceData(string Guid, Device device, string requestXML)
        {
            this.GUID = Guid;
            this.WorkingDevice = device;
            this.RequestXML = requestXML;
        }

        public DeviceData(string Guid, Device device, bool listBom, string requestXML)
        {
            this.GUID = Guid;
            this.WorkingDevice = device;
            this.IsListBom = listBom;
            this.RequestXML = requestXML;
        }

        public string GUID { get; set; }
        public Device WorkingDevice { get; set; }
        public string RequestXML { get; set; }
        /// <summary>
        /// Also decides which path attribute GetCiscoProductPathFromDevice reads when codes are
        /// applied.
        /// </summary>
        public bool IsListBom { get; set; }
        /// <summary>
        /// Keys pair a product path with the device's system-selected flag. No constructor sets
        /// this, so it stays null until filled, and UpdateDeviceWithRefCode skips entries whose map
        /// is null or empty.
        /// </summary>
        public ConcurrentDictionary<KeyValuePair<string, bool>, string> mapCiscoProductPathToCiscoProductReference { get; set; }

    }
}
