/*
 * Keeps one process-wide set of devices on top of DeviceIndexedList; the static constructor
 * creates it and callers reach it through Inst. Most calls take _lockObj before touching the
 * indexed list. An add or remove that really changes the list raises ListUpdateEvent with the
 * device and its ActionType. Lookups go through the IP, Id and Serial indexes, while the grouping
 * methods build dictionaries from a pass over every device.
 */
using BraroZo.NDEngine.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace NDEngine.General
{
    public class DeviceList
    {
        /// <summary>
        /// The constructor is protected, so callers use this instance; the setter lets an instance
        /// of a derived class take its place.
        /// </summary>
        public static DeviceList Inst { get; set; }
        private readonly DeviceIndexedList _devices = new DeviceIndexedList();
        private object _lockObj = new object();

        public delegate void ListUpdateDelgeate(Device dev, ActionType action);
        public event ListUpdateDelgeate ListUpdateEvent;

        public enum ActionType
        {
            Add,
            Remove
        }

        static DeviceList()
        {
            Inst = new DeviceList();
        }

        protected DeviceList()
        {
        }

        public virtual bool Remove(Device dev)
        {
            // IsRemoved is set before locking and whether or not the device is found, so a false
            // return still leaves the flag set.
            dev.IsRemoved = true;
            lock (_lockObj)
            {
                if (_devices.Remove(dev))
                {
                    // Handlers run on the calling thread while the lock is held; C# locks are
                    // re-entrant, so a handler may call back into this list on the same thread.
                    ListUpdateEvent?.Invoke(dev, ActionType.Remove);
                    return true;
                }
                return false;
            }
        }

        public bool IsCompleted(Device device)
        {
            lock (_lockObj)
            {
                return _devices.IsCompleted(device);
            }
        }

        public virtual void AddCompleted(Device dev)
        {
            lock (_lockObj)
            {
                _devices.AddCompleted(dev);
            }
        }

        public int GetCount()
        {
            return _devices.GetCount();
        }

        public virtual void AddDevice(Device dev, bool checkIfExists = true)
        {
            lock (_lockObj)
            {
                // With the check on, a device already present is skipped with no event; with it
                // off, Add is given true as its second argument.
                if (checkIfExists && _devices.Exists(dev)) { return; }
                if (_devices.Add(dev, !checkIfExists))
                {
                    ListUpdateEvent?.Invoke(dev, ActionType.Add);
                }
            }
        }

        public void ClearDevicesList()
        {
            lock (_lockObj)
            {
                _devices.Clear();
            }
        }

        public bool IsEmpty()
        {
            if (_devices == null || _devices.IsEmpty())
            {
                return true;
            }
            return false;
        }

        public Device FindByIp(string ipAddr)
        {
            lock (_lockObj)
            {
                // Only the first device under the address is returned, and null when the index has
                // nothing for it.
                return _devices.GetByStrIndex(DeviceIndexedList.StringIndexType.IP, ipAddr)?.FirstOrDefault();
            }
        }

        public Device FindById(int nodeId)
        {
            lock (_lockObj)
            {
                return _devices.GetByIntIndex(DeviceIndexedList.IntIndexType.Id, nodeId)?.FirstOrDefault();
            }
        }

        internal Device IsSerialNumberExistsOnOtherDevice(Device dev, string serialNumber, bool checkCompleteted)
        {
            lock (_lockObj)
            {
                var devices = _devices.GetByStrIndex(DeviceIndexedList.StringIndexType.Serial, serialNumber);
                if (devices == null || !devices.Any())
                {
                    return null;
                }
                // Returns the first other device with this serial; with checkCompleteted set, that
                // device must also be completed. Example: dev and d2 share a serial, d2 is not
                // completed, the check is on, so the result is null.
                return devices.FirstOrDefault(dev2 => dev2 != dev && (!checkCompleteted || _devices.IsCompleted(dev2)));
            }
        }

        public IEnumerable<Device> GetDevicesBySerialNumber(string serialNumber)
        {
            lock (_lockObj)
            {
                return _devices.GetByStrIndex(DeviceIndexedList.StringIndexType.Serial, serialNumber);
            }
        }

        public void UpdateSerialNumberIndex(string oldVal, Device device)
        {
            lock (_lockObj)
            {
                // oldVal is the serial the device was indexed under before the change.
                _devices.UpdateIndex(DeviceIndexedList.StringIndexType.Serial, oldVal, device);
            }
        }

        public void UpdateIdIndex(int oldVal, Device device)
        {
            lock (_lockObj)
            {
                _devices.UpdateIndex(DeviceIndexedList.IntIndexType.Id, oldVal, device);
            }
        }

        public Dictionary<string, IEnumerable<Device>> GetNodesPerSubnet(bool bAddressOnly, bool allowNoMaskIfNotOther)
        {
            // Keeps one device per Id, the first in each group, then maps each subnet's node ids
            // to devices and drops ids with no device: ids [3, 7] with only device 3 present give
            // [device 3]. The per-subnet sequences are lazy but read from this dict, so later list
            // changes do not show in them.
            Dictionary<int, Device> dict = _devices.GroupBy(cur => cur.Id).ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault());
            return SubnetHelper.GetNodeIdsPerSubnet(bAddressOnly, allowNoMaskIfNotOther)
                               .ToDictionary(cur => cur.Key, cur => cur.Value.Select(c1 => { dict.TryGetValue(c1, out var tmp); return tmp; }).Where(c => c != null));
        }

        public IEnumerable<IEnumerable<Device>> GetAllDevicesByChunk(int chunksize)
        {
            return _devices.GetAllDevicesByChunk(chunksize);
        }

        public Dictionary<string, IEnumerable<Device>> GetAllDevicesPerIP()
        {
            // Devices with no IP are left out, and devices sharing one address text land in the
            // same group.
            return _devices.Where(cur => cur.IP != null).GroupBy(cur => cur.IP.ToString()).ToDictionary(cur => cur.Key, cur => cur.AsEnumerable());
        }

        public Dictionary<int, IPAddress> GetNodeIdToAdress()
        {
            return _devices.Where(cur => cur.IP != null)?.GroupBy(cur => cur.Id)?.ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault()?.IP);
        }

        internal void ClearCompletedList()
        {
            _devices.ClearCompletedList();
        }

        public void HandleDeviceMethodForAllList(System.Action<Device> method)
        {
            _devices.HandleDeviceMethodForAllList(method);
        }
    }
}
