/*
 * Keeps one process-wide store of cloud-managed devices, plus the organization, network,
 * license-overview, license and device-status records reported for them, and copies data from
 * those records onto matching devices. Each Add method takes the shared lock, stores or replaces
 * its records, and then updates the devices it finds through the device indexes. AddDeviceHeaders
 * also pulls every cached record onto each device it creates or updates, so records and device
 * headers can arrive in either order. Device additions and removals are announced through
 * ListUpdateEvent while the lock is held. LoadFromDB rebuilds the store from saved SNMP controller
 * data and saved REST responses.
 */
using Newtonsoft.Json.Linq;
using NDEngine.Cloud;
using NDEngine.Cloud.Meraki;
using NDEngine.Cloud.Meraki.Contracts;
using static NDEngine.Discovery;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using NDEngine.Utils;

namespace NDEngine.General
{
    public class CloudManagedDeviceList
    {
        #region Singleton

        /// <summary>
        /// Set once by the static constructor; the constructor is protected, so only this class or
        /// a subclass can create further instances.
        /// </summary>
        public static CloudManagedDeviceList Inst { get; private set; }

        static CloudManagedDeviceList()
        {
            Inst = new CloudManagedDeviceList();
        }

        #endregion // Singleton

        protected CloudManagedDeviceList()
        {
        }

        /// <summary>
        /// Primary device store, looked up by organization id, network id, MAC address and serial
        /// number through GetByStrIndex.
        /// </summary>
        private readonly CloudManagedDeviceIndexedList _devices = new CloudManagedDeviceIndexedList();
        private readonly OrganizatioHeaderIndexedList _organizatons = new OrganizatioHeaderIndexedList();
        /// <summary>
        /// The record lists below are caches that AddDeviceHeaders reads so a device added later
        /// still gets names, licenses and status that arrived earlier.
        /// </summary>
        private NetworkHeaderIndexedList _networks = new NetworkHeaderIndexedList();
        private LicenseHeaderIndexedList _licenseHeaders = new LicenseHeaderIndexedList();
        private LicenseOverviewIndexedList _licenseOverviewList = new LicenseOverviewIndexedList();
        private DeviceStatusHeaderIndexedList _deviceStatusHeadersIndexedList = new DeviceStatusHeaderIndexedList();
        /// <summary>
        /// Guards every method that changes the lists; GetCount, GetByStrIndex, IsEmpty,
        /// HandleDeviceMethodForAllList and GetUncoveredDevices read without it.
        /// </summary>
        private Object _lockObj = new Object();

        /// <summary>
        /// Handlers run on the calling thread while _lockObj is held.
        /// </summary>
        public delegate void ListUpdateDelgeate(CloudManagedDevice dev, ActionType action);

        public enum ActionType
        {
            Add = 0,
            Remove = 1
        }

        public event ListUpdateDelgeate ListUpdateEvent;

        /// <summary>
        /// Raises the Remove event and returns true only when the indexed list reports that it
        /// removed the device.
        /// </summary>
        public virtual bool Remove(CloudManagedDevice dev)
        {
            lock (_lockObj)
            {
                if (_devices.Remove(dev))
                {
                    if (ListUpdateEvent != null)
                    {
                        ListUpdateEvent(dev, ActionType.Remove);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the count without taking the lock.
        /// </summary>
        public int GetCount()
        {
            var devices = _devices;
            return devices == null ?  0 : devices.GetCount();
        }

        public IEnumerable<CloudManagedDevice> GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType stringIndexType, string key)
        {
            return _devices?.GetByStrIndex(stringIndexType, key);
        }

        /// <summary>
        /// With checkIfExists true, Exists is checked first and Add gets false as its second
        /// argument; with false, Exists is skipped and Add gets true. The Add event fires only when
        /// Add returns true.
        /// </summary>
        public virtual void AddDevice(CloudManagedDevice dev, bool checkIfExists = true)
        {
            lock (_lockObj)
            {
                if ((!checkIfExists || !_devices.Exists(dev)) && _devices.Add(dev, !checkIfExists))
                {
                    if (ListUpdateEvent != null)
                    {
                        ListUpdateEvent(dev, ActionType.Add);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike device removal, removing an organization header raises no event and leaves
        /// OrganizationName on devices unchanged.
        /// </summary>
        public virtual bool RemoveOrganizationHeader(OrganizationHeader dev)
        {
            lock (_lockObj)
            {
                if (_organizatons.Remove(dev))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When Exists reports the header absent, every stored header with the same id is dropped
        /// before the new one is added, so this path keeps one header per organization id.
        /// </summary>
        public virtual void AddOrganizationHeader(OrganizationHeader organizationHeader)
        {
            lock (_lockObj)
            {
                //remove older if it exists
                if (!_organizatons.Exists(organizationHeader))
                {
                    var headers = _organizatons.GetByStrIndex(OrganizatioHeaderIndexedList.StringIndexType.OrganizationId, organizationHeader.id)?.ToList();
                    if (headers != null)
                    {
                        foreach (var h in headers)
                            _organizatons.Remove(h);
                    }
                    _organizatons.Add(organizationHeader, false);
                }

                // The name is copied to the organization's devices even when the header was
                // already stored.
                var towUpdate = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.OrganizationId, organizationHeader.id);

                if (towUpdate != null)
                    foreach (var dev in towUpdate)
                    {
                        dev.OrganizationName = organizationHeader.name;
                    }
            }
        }

        /// <summary>
        /// Add or Update device based on its RestAPI header
        /// </summary>
        /// <param name="organizationId"></param>
        /// <param name="deviceHeaders"></param>
        public void AddDeviceHeaders(string organizationId, IEnumerable<DeviceHeader> deviceHeaders)
        {
            lock (_lockObj)
            {
                // Snapshot taken before the loop, so devices created by this call are never
                // candidates for removal.
                var existingDevices = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.OrganizationId, organizationId)?.ToList();

                HashSet<CloudManagedDevice> toKeep = new HashSet<CloudManagedDevice>();
                foreach (var deviceHeader in deviceHeaders)
                {
                    // Matching is by MAC address normalized with ToSyncMACAddress, not by serial
                    // number.
                    var dev = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.MACAddress, deviceHeader.mac?.ToSyncMACAddress())?.FirstOrDefault();
                    if (dev != null)
                    {
                        // A MAC already owned by another organization skips only this header; the
                        // rest of the list and the stale-device removal below still run.
                        if (dev.OrganizationId != organizationId)
                        {
                            continue;
                        }
                        dev.UpdateFromDeviceHeaderRestAPIModel(organizationId, deviceHeader);

                    }
                    else
                    {
                        // The Add event fires before the organization, network, license and status
                        // data below are copied on, so a handler sees the device without them.
                        dev = new CloudManagedDevice(organizationId, deviceHeader);
                        _devices.Add(dev, false);
                        if (ListUpdateEvent != null)
                        {
                            ListUpdateEvent(dev, ActionType.Add);
                        }
                    }
                    // Only devices recorded here survive the removal pass; a device skipped for
                    // belonging to another organization is never in existingDevices for this one.
                    toKeep.Add(dev);

                    // Reads the cached records so a header processed earlier still reaches this
                    // device.
                    var org = _organizatons.GetByStrIndex(OrganizatioHeaderIndexedList.StringIndexType.OrganizationId, organizationId)?.FirstOrDefault();
                    if (org != null)
                    {
                        dev.OrganizationName = org.name;
                    }

                    var net = _networks.GetByStrIndex(NetworkHeaderIndexedList.StringIndexType.NetworkId, deviceHeader.networkId)?.FirstOrDefault();
                    if (net != null)
                    {
                        dev.NetworkName = net.RestAPIModel?.name;
                    }

                    // One overview per organization is applied to every device of that
                    // organization.
                    var lic = _licenseOverviewList.GetByStrIndex(LicenseOverviewIndexedList.StringIndexType.OrganizationId, organizationId)?.FirstOrDefault();
                    if (lic?.RestAPIModel != null)
                    {
                        UpdateLicenseOverview(dev, lic?.RestAPIModel);
                    }

                    // Every license header with this serial is applied, not only the first.
                    var licH = _licenseHeaders.GetByStrIndex(LicenseHeaderIndexedList.StringIndexType.SerialNumber, deviceHeader.serial);
                    if (licH != null)
                        foreach (var item in licH)
                        {
                            UpdateLicense(dev, item.RestAPIModel);
                        }

                    var devStatus = _deviceStatusHeadersIndexedList.GetByStrIndex(DeviceStatusHeaderIndexedList.StringIndexType.MACAddress, deviceHeader.mac?.ToSyncMACAddress())?.FirstOrDefault()?.RestAPIModel;

                    if (devStatus != null)
                    {
                        dev.UpdateDeviceStatusHeader(devStatus);
                    }

                }

                // The removal goes straight to the indexed list, and ListUpdateEvent is raised
                // for each removed device, as in Remove.
                var toRemove = existingDevices?.Where(cur => !toKeep.Contains(cur)).ToList();
                // toRemove is null only when the organization had no devices before the call.
                if (toRemove != null)
                {
                    _devices.Remove(toRemove);
                    if (ListUpdateEvent != null)
                        foreach (var removed in toRemove)
                            ListUpdateEvent(removed, ActionType.Remove);
                }
            }
        }

        /// <summary>
        /// Builds devices from one SNMP controller entry outside the lock. Inside the lock, only
        /// devices whose normalized MAC is not yet stored are added; devices already present are
        /// left unchanged.
        /// </summary>
        public void AddFromSNMPController(Dictionary<string, string> dict)
        {
            IEnumerable<CloudManagedDevice> devices = CloudManagedDevice.FromSNMPController(dict);
            if (devices != null && devices.Any())
            {
                lock(_lockObj)
                {
                    foreach (var dev in devices)
                    {
                        var devFound = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.MACAddress, dev.MACAddress?.ToSyncMACAddress())?.FirstOrDefault();
                        if (devFound == null)
                        {
                            _devices.Add(dev, false);
                            if (ListUpdateEvent != null)
                            {
                                ListUpdateEvent(dev, ActionType.Add);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Replaces every stored header with the same network id, wraps the new one with its
        /// organization id, then renames the devices in that network.
        /// </summary>
        public void AddNetworkHeader(string organizationId, NetworkHeader networkHeader)
        {
            lock (_lockObj)
            {
                //remove older if it exists
                var headers = _networks.GetByStrIndex(NetworkHeaderIndexedList.StringIndexType.NetworkId, networkHeader.id)?.ToList();
                if (headers != null)
                {
                    _networks.Remove(headers);
                }
                _networks.Add(new CloudManagedNode<NetworkHeader>(organizationId, networkHeader), false);

                var towUpdate = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.NetworkId, networkHeader.id);
                if (towUpdate != null)
                    foreach (var dev in towUpdate)
                    {
                        dev.NetworkName = networkHeader.name;
                    }
            }
        }

        /// <summary>
        /// A null overview clears both fields on the device.
        /// </summary>
        private static void UpdateLicenseOverview(CloudManagedDevice device, LicenseOverview licenseOverview)
        {
            device.OrganizationLicenseStatus = licenseOverview?.status;
            device.OrganizationLicenseExpirationDate = licenseOverview?.expirationDate;
        }

        /// <summary>
        /// Keeps one overview per organization id and pushes it onto all of that organization's
        /// devices.
        /// </summary>
        public void AddLicesnseOverview(string organizationId, LicenseOverview licenseOverview)
        {
            lock (_lockObj)
            {
                //remove older if it exists
                var headers = _licenseOverviewList.GetByStrIndex(LicenseOverviewIndexedList.StringIndexType.OrganizationId, organizationId)?.ToList();
                if (headers != null)
                {
                    _licenseOverviewList.Remove(headers);
                }
                _licenseOverviewList.Add(new CloudManagedNode<LicenseOverview>(organizationId, licenseOverview), false);

                var towUpdate = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.OrganizationId, organizationId);
                if (towUpdate != null)
                    foreach (var dev in towUpdate)
                    {
                        UpdateLicenseOverview(dev, licenseOverview);
                    }
            }
        }

        /// <summary>
        /// First detaches each old license header of the organization from every device with that
        /// serial and drops it. Then each new header is stored and attached only to the first
        /// device found with its serial. Example: two old headers for serial S are removed from S's
        /// device before the new ones for S are applied.
        /// </summary>
        public void AddLicesnseHeaders(string organizationId, IEnumerable<LicenseHeader> licenseHeaders)
        {
            lock (_lockObj)
            {
                //remove old stuff for organizationId
                var headers = _licenseHeaders.GetByStrIndex(LicenseHeaderIndexedList.StringIndexType.OrganizationId, organizationId)?.ToList();
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        var devs = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.SerialNumber, h.RestAPIModel?.deviceSerial);
                        if (devs != null)
                            foreach (var dev in devs)
                            {
                                dev.RemoveLicenseHeader(h.RestAPIModel);
                            }
                        _licenseHeaders.Remove(h);
                    }
                }

                foreach (var header in licenseHeaders)
                {
                    _licenseHeaders.Add(new CloudManagedNode<LicenseHeader>(organizationId, header), false);

                    var dev = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.SerialNumber, header.deviceSerial)?.FirstOrDefault();

                    if (dev != null)
                        UpdateLicense(dev, header);

                }
            }
        }

        /// <summary>
        /// Same replace pattern as license headers: devices matched by the old headers' normalized
        /// MAC get their status cleared with null, then the new statuses are applied to the first
        /// device matching each MAC.
        /// </summary>
        public void AddDeviceStatusHeader(string organizationId, IEnumerable<DeviceStatusHeader> dsHeaders)
        {
            lock (_lockObj)
            {
                var headers = _deviceStatusHeadersIndexedList.GetByStrIndex(DeviceStatusHeaderIndexedList.StringIndexType.OrganizationId, organizationId)?.ToList();
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        var devs = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.MACAddress, h.RestAPIModel?.mac?.ToSyncMACAddress());
                        if (devs != null)
                            foreach (var dev in devs)
                            {
                                dev.UpdateDeviceStatusHeader(null);
                            }
                        _deviceStatusHeadersIndexedList.Remove(h);
                    }
                }

                foreach (var ds in dsHeaders)
                {
                    _deviceStatusHeadersIndexedList.Add(new CloudManagedNode<DeviceStatusHeader>(organizationId, ds), false);
                    var dev = _devices.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.MACAddress, ds.mac?.ToSyncMACAddress())?.FirstOrDefault();

                    if (dev != null)
                        dev.UpdateDeviceStatusHeader(ds);

                }
            }
        }

        /// <summary>
        /// Used both for fresh license headers and for cached ones replayed in AddDeviceHeaders.
        /// </summary>
        private void UpdateLicense(CloudManagedDevice devToNotify, LicenseHeader licenseHeader)
        {
            devToNotify.UpdateLicenseHeader(licenseHeader);
        }


        /// <summary>
        /// Empties all six lists without raising any Remove events, so ListUpdateEvent subscribers
        /// are not told.
        /// </summary>
        public void ClearDevicesList()
        {
            lock (_lockObj)
            {
                _devices.Clear();
                _organizatons.Clear();
                _licenseHeaders.Clear();
                _licenseOverviewList.Clear();
                _networks.Clear();
                _deviceStatusHeadersIndexedList.Clear();
            }
        }

        /// <summary>
        /// Not locked as a whole; each call it makes takes the lock separately. SNMP controller
        /// devices are loaded before the stored REST responses.
        /// </summary>
        public void LoadFromDB()
        {
            //first from SNMP
            var snmpControllers = Discovery.DbDal.GetAllSnmpConrollerInfo(-1);
            if (snmpControllers != null)
            {
                foreach (var dict in snmpControllers.Values)
                {
                    AddFromSNMPController(dict);
                }
            }


            //now from Meraki Cloud Rest API
            using (var dt = Discovery.DbDal.GetMerakiRestAPIDT())
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var url = (dr["Url"] as string);
                    var jsonStr = (dr["Result"] as string);
                    var statusToken = dr["Status"]?.ToString();
                    // A missing Status gives false, as do "0" and "false" in any letter case; any
                    // other text, such as "1" or "True", counts as success.
                    var success = statusToken != null && statusToken != "0" && !statusToken.Equals("false", StringComparison.InvariantCultureIgnoreCase);
                    // Each stored response is handed on with its URL and success flag.
                    MerakiAPIDiscoveryNode.UpdateModel(url, jsonStr, success);
                }
            }

        }

        /// <summary>
        /// Runs the action over the indexed list without taking _lockObj.
        /// </summary>
        public void HandleDeviceMethodForAllList(Action<CloudManagedDevice> action)
        {
            _devices.HandleDeviceMethodForAllList(action);
        }

        public bool IsEmpty()
        {
            return _devices == null || _devices.IsEmpty();
        }
        /// <summary>
        /// Lazily evaluated, without the lock. A device counts as uncovered unless DeviceList holds
        /// a device with the same serial number that has SNCoveredByCloud set, so it also counts
        /// when DeviceList.Inst or its lookup returns null.
        /// </summary>
        public IEnumerable<CloudManagedDevice> GetUncoveredDevices()
        {
            return this._devices.Where(cur => DeviceList.Inst?.GetDevicesBySerialNumber(cur.SerialNumber)?.Where(c => c.SNCoveredByCloud)?.Any() != true);

        }
    }
}
