namespace BribeTia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using BeldeTia;
    using BeldeTia.Contract;
    using BeldeTia.Services;
    using CCWMediator;
    using NreAPI;
    using Solbetia.CiscoCORE.Translator.Implementation;

    /// <summary>
    /// The import of a CCW configuration set, estimate or quote into the host's project: each
    /// configuration (a root item with its lines) becomes a device built from the CCW lines through
    /// the CCW mediator, and a project imported before is brought in line with the order again.
    /// </summary>
    public partial class CommunicatorHelper
    {
        /// <summary>
        /// Makes a device of each configuration's root product in the active drawing, builds its
        /// contents from the configuration's lines and hands it to method. A configuration whose
        /// root product the library does not hold, or that CORE cannot build, leaves no device: its
        /// part number goes to unloadDevices. True when at least one device was made.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool ParseToNreDevices(HandleDevicePtr method, GetConfigSetServiceResponse response, IEnumerable<IEnumerable<ConfigItem>> itemsToImport, List<string> unloadDevices, ICommunicator communicator, ConfigSetRequestParam param)
        {
            if (response == null || response.ContainError || itemsToImport == null)
            {
                return false;
            }
            int priceListId = PriceListOf(response, param);
            NreOrderInfoHelper.NreOrderInfoType orderType = Module1.GetOrderTypeFromGetConfigSetServiceResponse(response);
            bool bAny = false;
            foreach (IEnumerable<ConfigItem> items in itemsToImport)
            {
                ConfigItem root = BeldeTia.Contract.Extensions.GetRootItem(items);
                if (root == null)
                {
                    continue;
                }
                void* pDev = Module1.CreateDeviceInActiveDrawing(root.PartNumber);
                Device dev = pDev == null ? null : new Device(pDev);
                if (dev == null || CCWToNreExtraSyncronizer.SyncDeviceEx(dev, priceListId, items, true, true, communicator, param) == null)
                {
                    dev?.Remove();
                    unloadDevices?.Add(root.PartNumber);
                    continue;
                }
                UploadService.UpdateOrderParams((OrderInfoType)orderType, new ConfigSetResponseParam() { ConfigSetID = response.ID, AccessKey = response.AccessKey }, items);
                Module1.UpdateLocation((ElterixDevice*)pDev, items);
                method?.Invoke(pDev);
                bAny = true;
            }
            return bAny;
        }

        /// <summary>
        /// Brings the devices imported before from the same order in line with it again. A
        /// configuration whose root line id names a device of pidToNreDevice (among pRoots, when
        /// given) is synchronised into it; the others are returned in newItems, per install
        /// location, for the host to place. A synchronised device whose install location is no
        /// longer its configuration's is returned in itemsToMove under the new location.
        /// progress is called after each configuration.
        /// </summary>
        public static unsafe void SyncProjectLogicBodyEx(GetConfigSetServiceResponse response, Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>> itemsToImport, int orderInfoType, ref Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>> newItems,
            ref Dictionary<CCWLocation, List<int>> itemsToMove, void* pidToNreDevice, Action progress, void* pRoots, void* pCurrentProj, ICommunicator communicator, ConfigSetRequestParam param)
        {
            newItems = new Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>>(new CCWLocationComparer());
            itemsToMove = new Dictionary<CCWLocation, List<int>>(new CCWLocationComparer());
            if (response == null || itemsToImport == null)
            {
                return;
            }
            int priceListId = PriceListOf(response, param);
            Dictionary<string, Device> idToDevice = Module1.IdToDeviceMap((IdToNreDeviceMap*)pidToNreDevice);
            List<Device> roots = Module1.DeviceList((ElterixDeviceList*)pRoots);
            foreach (KeyValuePair<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>> pair in itemsToImport)
            {
                foreach (IEnumerable<ConfigItem> items in pair.Value)
                {
                    string lineId = BeldeTia.Contract.Extensions.GetRootItem(items)?.ServerID?.Value;
                    Device dev = null;
                    if (lineId != null && idToDevice != null && idToDevice.TryGetValue(lineId, out dev) && roots != null && !roots.Any(cur => cur.Index == dev.Index))
                    {
                        dev = null;
                    }
                    if (dev == null)
                    {
                        IEnumerable<IEnumerable<ConfigItem>> list;
                        if (!newItems.TryGetValue(pair.Key, out list))
                        {
                            newItems[pair.Key] = list = new List<IEnumerable<ConfigItem>>();
                        }
                        ((List<IEnumerable<ConfigItem>>)list).Add(items);
                    }
                    else if (CCWToNreExtraSyncronizer.SyncDeviceEx(dev, priceListId, items, true, true, communicator, param) != null)
                    {
                        UploadService.UpdateOrderParams((OrderInfoType)orderInfoType, new ConfigSetResponseParam() { ConfigSetID = response.ID, AccessKey = response.AccessKey }, items);
                        CCWLocationSet set = dev.Variable?[".CCWLocationSet"] as CCWLocationSet;
                        CCWLocation install = set?.Locations?.FirstOrDefault(cur => cur.LocationType == pair.Key.LocationType);
                        if (!new CCWLocationComparer().Equals(install, pair.Key))
                        {
                            List<int> moved;
                            if (!itemsToMove.TryGetValue(pair.Key, out moved))
                            {
                                itemsToMove[pair.Key] = moved = new List<int>();
                            }
                            moved.Add(dev.Index);
                        }
                    }
                    progress?.Invoke();
                }
            }
        }

        /// <summary>The order's price list, else the parameters', else the host's Cisco price list.</summary>
        private static int PriceListOf(GetConfigSetServiceResponse response, ConfigSetRequestParam param)
        {
            PriceListInfo pl = response.PriceListInfo != null && response.PriceListInfo.PLID != 0 ? response.PriceListInfo : param?.PriceListInfo;
            return pl != null ? pl.PLID : Device.GetVendorPriceListID(88);
        }
    }
}
