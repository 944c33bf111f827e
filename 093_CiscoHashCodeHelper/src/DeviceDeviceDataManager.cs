/*
 * Keeps the per-request device map for a reference-code run and applies the results afterwards.
 * InitDevicesMapBeforeGetHash gives each device a fresh GUID key and its request XML. Once
 * responses have filled each entry's path-to-reference map, UpdateDevicesWithDataFromResponse
 * walks every entry and writes matching codes onto the physical devices beneath that entry's
 * device. The map is a ConcurrentDictionary that nothing here clears, so entries from earlier
 * calls on the same instance remain.
 */
using CiscoHashCodeHelper.Interfaces;
using NreAPI;
using ElterixAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CiscoHashCodeHelper
{
    public class DeviceDeviceDataManager : IDeviceDeviceDataManager
    {
        private ConcurrentDictionary<string, DeviceData> _devicesMap = new ConcurrentDictionary<string, DeviceData>();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public ConcurrentDictionary<string, DeviceData> DevicesMap
        {
            get
            {
                return this._devicesMap;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public bool InitDevicesMapBeforeGetHash(List<Device> devices)
        {
            foreach (var dev in devices)
            {
                bool isListBom = false;
                string requestXml;
                // Request XML comes from EngineUtils.Instance directly, not an injected instance;
                // list-BOM devices are flagged so their results are later matched by
                // CICSO_PRODUCT_PATH.
                if (dev.ShouldUseListBOMForRefCode())
                {
                    requestXml = EngineUtils.Instance.CreateRequestXmlForListBomDevice(dev);
                    isListBom = true;
                }
                else
                {
                    requestXml = EngineUtils.Instance.GetRequestXmlForDevice(dev);
                }

                // A new GUID keys each entry, so the same device passed twice gets two entries.
                DeviceData newDevData = new DeviceData(GenerateGUID(), dev, isListBom, requestXml);
                if (newDevData != null
                    && !string.IsNullOrEmpty(newDevData.GUID))
                {
                    DevicesMap.TryAdd(newDevData.GUID, newDevData);
                }
            }
            // True whenever the map has any entry, including ones from earlier calls; an empty
            // list on a fresh instance returns false.
            if (DevicesMap.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates the devices with data from response.
        /// </summary>
        public virtual void UpdateDevicesWithDataFromResponse()
        {
            // Enumerating a ConcurrentDictionary is allowed while other threads write to it,
            // though the loop may or may not see those writes.
            foreach (var devData in DevicesMap)
            {

                DeviceData currentDeviceData = devData.Value;
                UpdateDeviceWithRefCode(currentDeviceData);
            }
        }

        /// <summary>
        /// Updates the device with reference code.
        /// </summary>
        /// <param name="devData">The dev data.</param>
        public virtual void UpdateDeviceWithRefCode(DeviceData devData)
        {
            if (devData==null)
            {
                return;
            }
            if (devData.mapCiscoProductPathToCiscoProductReference==null)
            {
                return;
            }
            if (devData.mapCiscoProductPathToCiscoProductReference.Count==0)
            {
                return;
            }

            // Only descendants are collected; the entry's own WorkingDevice is not in the list and
            // gets no code here.
            List<Device> relatedDevices = new List<Device>();
            GetRelatedDevicesRecursive(devData.WorkingDevice, ref relatedDevices);

            foreach (var dev in relatedDevices)
            {
                if (((IDevice)dev).IsPhysical()==false)
                {
                    continue;
                }

                string  deviceCiscoProductPath = this.GetCiscoProductPathFromDevice(dev, devData.IsListBom);
                bool isSystemSelected = dev.IsSystemSelected();
                // Example: a device whose path attribute is A and which is system-selected matches
                // only the key (A, true); an entry stored as (A, false) is not applied to it.
                KeyValuePair<string, bool> pair = new KeyValuePair<string, bool>(deviceCiscoProductPath, isSystemSelected);

                string hashCodeRawFromCaculation;

                if (devData.mapCiscoProductPathToCiscoProductReference.TryGetValue(pair, out hashCodeRawFromCaculation))
                {
                    // A device with no matching key keeps whatever value the attribute already
                    // had.
                    dev.SetTransientAttrValue(Constant.AttributeName.CISCO_REF_CODE, hashCodeRawFromCaculation);
                }
            }
        }

        /// <summary>
        /// Generates the GUID.
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private  string GenerateGUID()
        {
            return Guid.NewGuid().ToString();
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public string GetCiscoProductPathFromDevice(Device dev, bool islistBomResponse)
        {
            string deviceCiscoProductPath = string.Empty;
            if (islistBomResponse == true)
            {
                deviceCiscoProductPath = dev.GetAttribute(Constant.AttributeName.CICSO_PRODUCT_PATH).SafeValue.ToString();
            }
            else
            {
                deviceCiscoProductPath = dev.GetAttribute(Constant.AttributeName.CICSO_PRODUCT_PATH_FOR_VALIDATION).SafeValue.ToString();
            }

            return deviceCiscoProductPath;
        }

        /// <summary>
        /// Gets the related devices recursive.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="recursiveSons">The recursive sons.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private void GetRelatedDevicesRecursive(Device device, ref List<Device> recursiveSons)
        {
            // All direct children are appended before any child is expanded, then each child is
            // expanded in turn. Example: root R with children A and B, where A has child A1,
            // yields A, B, A1; R itself is not added, and a device reachable from two parents is
            // added twice.
            if (device==null)
            {
                return;
            }
            
            if (recursiveSons==null)
            {
                recursiveSons = new List<Device>();
            }
            Collection childrenWithDownStream = device.GetPhysicalChildrenConsideringSystemRelation();

            foreach (Device child in childrenWithDownStream)
            {
                recursiveSons.Add(child);
            }
            
            foreach (Device child in childrenWithDownStream)
            {
                GetRelatedDevicesRecursive(child, ref recursiveSons);
            }
        }
    }
}
