/*
 * Turns each translator request's config tree into ConfigService major, minor and service lines,
 * then turns the lines the service sends back into per-request responses. Both directions share
 * state on one instance: a running counter gives every line its id, and three maps record which
 * request, tree items and service items fed each id. GeneratMajorLineItem must therefore run
 * before ParseResponseMajorLines, since the response side (FillRetList, CreateConfigCoreItem,
 * CreateServiceItem) looks sync keys and discounts back up by line id. Bundle roots become nested
 * major lines, and other roots become flat minor lines merged by item path.
 */
using System;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using System.Collections.Generic;
using CiscoIPToCPTranslatorProxy.ConfigService;
using System.Linq;
namespace CiscoIPToCPTranslatorProxy
{
    class RequestState
    {
        /// <summary>
        /// Shared id source. Each line created here pre-increments it and takes the new value as
        /// lineId and serviceMapId, so ids start at 1 and are unique within one instance.
        /// </summary>
        long counter = 0;
        HashSet<long> avoidIndexs = new HashSet<long>();
        /// <summary>
        /// Maps a line id to every tree item merged into that line; one id holds several items when
        /// minor lines with the same item path are combined.
        /// </summary>
        Dictionary<long, LinkedList<ConfigTreeItem>> syncMap = new Dictionary<long, LinkedList<ConfigTreeItem>>();
        /// <summary>
        /// Maps a service line id to the request service items behind it; MatchExisting appends
        /// here when a repeated service is folded into an existing line.
        /// </summary>
        Dictionary<long, LinkedList<ServiceItem>> serviceSyncMap = new Dictionary<long, LinkedList<ServiceItem>>();
        /// <summary>
        /// Filled by GeneratMajorLineItem. ParseResponseMajorLines looks up the requests of its
        /// compound here, so they must be the same objects or compare equal, or the response gets a
        /// GeneralError.
        /// </summary>
        Dictionary<CORETranslatorRequest, long> requestToLineIDMap = new Dictionary<CORETranslatorRequest, long>();

        Proxy proxy;
        public RequestState(Proxy proxy)
        {
            this.proxy = proxy;
        }

        /// <summary>
        /// Appends to the list for the key, creating it on first use, so items keep the order in
        /// which they were merged.
        /// </summary>
        void AddToSyncMap(long key, ConfigTreeItem item)
        {
            LinkedList<ConfigTreeItem> list = null;
            if (!syncMap.TryGetValue(key, out list))
            {
                list = new LinkedList<ConfigTreeItem>();
                syncMap[key] = list;
            }
            list.AddLast(item);
        }

        void AddToSyncMap(long key, ServiceItem item)
        {
            LinkedList<ServiceItem> list = null;
            if (!serviceSyncMap.TryGetValue(key, out list))
            {
                list = new LinkedList<ServiceItem>();
                serviceSyncMap[key] = list;
            }
            list.AddLast(item);
        }

        /// <summary>
        /// The root's own Quantity seeds the multiplication down the tree; a bundle root gets child
        /// major lines, anything else gets one flattened set of minor lines.
        /// </summary>
        private ConfigService.MajorLineType GenerateConfiguration(ConfigTreeItem item)
        {
            var majorLin = CreateMajorLine(item.Quantity, item);

            if (item.IPToCPInfo != null && item.IPToCPInfo.IsBundle)
            {
                GenerateMajorLines(majorLin, item.Quantity, item);
            }
            else
            {
                GenerateMinorLines(majorLin, item.Quantity, item);
            }

            return majorLin;
        }

        /// <summary>
        /// configId is pre-incremented and FillItemAndAddToSyncMap then reads the same counter, so
        /// configId, lineId and serviceMapId end up equal. Without an install location, installSite
        /// carries only the request's country code.
        /// </summary>
        private ConfigService.MajorLineType CreateMajorLine(int qty, ConfigTreeItem item)
        {
            var ret = new ConfigService.MajorLineType
            {
                configId = ++counter,
                configIdSpecified = true,
                bundleFlag = item.IPToCPInfo != null && item.IPToCPInfo.IsBundle,
                selectionFlag = item.IsIncluded ? SelectionType.I : SelectionType.E,
                selectionFlagSpecified = true,
                installSite = proxy.ConfigSetRequest.InstallLocation == null ? new ConfigService.AddressInfoType() { country = proxy.ConfigSetRequest.CountryCode }: proxy.ConfigSetRequest.InstallLocation.CreateAdressInfo(),
            };
           FillItemAndAddToSyncMap(qty, item, ret);
          
            return ret;
        }

        /// <summary>
        /// Takes the id as a parameter rather than reading the field, because CreateServiceItem
        /// passes its own pre-incremented value.
        /// </summary>
        void FillLineType(long counter, ConfigService.LineType lType, int qty, string itemName)
        {
            lType.itemName = itemName;
            lType.lineId = counter;
            lType.lineIdSpecified = true;
            lType.serviceMapId = counter;
            lType.serviceMapIdSpecified = true;
            lType.quantity = qty;
        }

        /// <summary>
        /// The increment must come before FillItemAndAddToSyncMap, which stamps the line with the
        /// current counter; minor lines get no configId.
        /// </summary>
        ConfigService.MinorLineType CreateMinorLine(int qty, ConfigTreeItem item)
        {
            counter++;
            var ret = new ConfigService.MinorLineType()
            {
                selectionFlag = item.IsIncluded ? SelectionType.I : SelectionType.E,
                selectionFlagSpecified = true,
                itemPath = item.IPToCPInfo == null ? null : item.IPToCPInfo.ItemPath,
            };

            FillItemAndAddToSyncMap(qty, item, ret);

            return ret;
        }

        /// <summary>
        /// Uses the counter as it stands, so the caller must already have advanced it for this
        /// line.
        /// </summary>
        private void FillItemAndAddToSyncMap(int qty, ConfigTreeItem item, ConfigService.ProductInfoOutType ret)
        {
            FillLineType(counter, ret, qty, item.ProductName);
            AddToSyncMap(counter, item);
        }

        /// <summary>
        /// majorLine is left null when there are no children, which FillRetList checks before
        /// recursing.
        /// </summary>
        void GenerateMajorLines(ConfigService.MajorLineType lineType, int qty, ConfigTreeItem item)
        {
            var list = new LinkedList<ConfigService.MajorLineType>();
            GenerateMajorLines(lineType, list, qty, item);
            if (list.Count > 0)
            {
                lineType.majorLine = list.ToArray();
            }
        }

        /// <summary>
        /// Looks for an existing service line with the same item name; on the first match it bumps
        /// that line's quantity by one, records the service item under that line id and returns
        /// true. A null array returns false.
        /// </summary>
        bool MatchExisting(ConfigService.ServiceLineType[] existing, ServiceItem si)
        {
            bool ret = false;
            if (existing != null)
            {
                int cnt = existing.Count();
                for (int i = 0; i < cnt && !ret; i++)
                {
                    if (si.ProductName == existing[i].itemName)
                    {
                        existing[i].quantity++;
                        AddToSyncMap(existing[i].lineId, si);
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// One list and one path map serve the whole subtree, so every descendant minor line lands
        /// flat under this major line.
        /// </summary>
        void GenerateMinorLines(ConfigService.MajorLineType lineType, int qty, ConfigTreeItem item)
        {
            var list = new LinkedList<ConfigService.MinorLineType>();
            var map = new Dictionary<String, ConfigService.MinorLineType>();

            GenerateMinorLines(lineType, list, map, qty, item);
            if (list.Count > 0)
            {
                lineType.minorLine = list.ToArray();
            }
        }


        /// <summary>
        /// Repeated services are folded into an existing line by name, but each subscription always
        /// gets a new line flagged SUBSCRIPTION. Each new line takes a pre-incremented id, and new
        /// lines are appended after any serviceLine array already present.
        /// </summary>
        void GenerateServiceAndSubscription(ConfigService.ProductInfoOutType lType, ConfigTreeItem item)
        {
            LinkedList<ConfigService.ServiceLineType> list = new LinkedList<ServiceLineType>();
            if (item.ServiceItem != null)
            {
                var sls = lType.GetServiceLines();
                if (!MatchExisting(sls, item.ServiceItem))
                {
                    var serv = CreateServiceItem(item.ServiceItem,  ++counter);
                    if (serv != null)
                    {
                        list.AddLast(serv);
                    }
                }
            }
            if (item.SubscriptionItem != null)
            {
                var serv = CreateServiceItem(item.SubscriptionItem, ++counter);
                if (serv != null)
                {
                    serv.itemType = ItemType.SUBSCRIPTION;
                    serv.itemTypeSpecified = true;
                    list.AddLast(serv);
                }
            }

            if (list.Count > 0)
            {
                // Only major and minor lines carry a serviceLine array; any other line type gets
                // nothing attached.
                var mjLine = lType as ConfigService.MajorLineType;
                if (mjLine != null)
                {
                    if (mjLine.serviceLine == null)
                    {
                        mjLine.serviceLine = list.ToArray();
                    }
                    else
                    {
                        mjLine.serviceLine = mjLine.serviceLine.Concat(list.ToArray()).ToArray();
                    }
                }

                var mnLine = lType as ConfigService.MinorLineType;
                if (mnLine != null)
                {
                    if (mnLine.serviceLine == null)
                    {
                        mnLine.serviceLine = list.ToArray();
                    }
                    else
                    {
                        mnLine.serviceLine = mnLine.serviceLine.Concat(list.ToArray()).ToArray();
                    }

                }
            }
        }

        /// <summary>
        /// Service lines always start at quantity 1, and the duration is the total in months as a
        /// string; the item is registered in serviceSyncMap under the new id.
        /// </summary>
        ConfigService.ServiceLineType CreateServiceItem(ServiceItem serviceItem, long counter)
        {
            var retLine = new ConfigService.ServiceLineType()
            {
                serviceLevelName = serviceItem.ServiceLevelCode,
                servicePeriod = new ConfigService.ServicePeriodType() { duration = serviceItem.TotalDurationMonth().ToString() },
            };

            FillLineType(counter, retLine, 1, serviceItem.ProductName);
            AddToSyncMap(counter, serviceItem);
            return retLine;
        }

        /// <summary>
        /// Depth-first walk: the current line's services are attached first, then each child is
        /// handled. Quantities multiply down the tree, so with root 2, child 3 and grandchild 4 the
        /// grandchild's line gets 24. A child without an item path is skipped together with its
        /// whole subtree. A repeated path adds to the existing line: paths P with quantities 2 and
        /// 6 give one line of 8, and both children are synced to its id.
        /// </summary>
        void GenerateMinorLines(ConfigService.ProductInfoOutType lt, LinkedList<ConfigService.MinorLineType> list, Dictionary<String, ConfigService.MinorLineType> map, int qty, ConfigTreeItem item)
        {
            GenerateServiceAndSubscription(lt, item);

            if (item.Children == null) return;

            foreach (var child in item.Children)
            {
                int newQty = qty * child.Quantity;
                ConfigService.MinorLineType lineType = null;
                string itemPath = child.IPToCPInfo == null ? null : child.IPToCPInfo.ItemPath;

                if (!string.IsNullOrEmpty(itemPath))
                {
                    if (map.TryGetValue(itemPath, out lineType)&&lineType!=null)
                    {
                        lineType.quantity = lineType.quantity + newQty;
                        AddToSyncMap(lineType.lineId, child);
                    }
                    else
                    {
                        lineType = CreateMinorLine(newQty, child);
                        if (lineType != null)
                        {
                            list.AddLast(lineType);
                            map[itemPath] = lineType;
                        }
                    }
                    // Passes the merged or new line so descendants' services attach to it, while
                    // their minor lines still go into the shared flat list.
                    GenerateMinorLines(lineType, list, map, newQty, child);
                }

            }
        }

        /// <summary>
        /// Only direct children of a bundle become major lines, each with its multiplied quantity;
        /// each child's own subtree becomes minor lines under it, with a fresh path map per child.
        /// </summary>
        void GenerateMajorLines(ConfigService.ProductInfoOutType lt, LinkedList<ConfigService.MajorLineType> list, int qty, ConfigTreeItem item)
        {
            GenerateServiceAndSubscription(lt, item);

            if (item.Children == null) return;

            foreach (var child in item.Children)
            {
                int newQty = qty * child.Quantity;
                var lineType = CreateMajorLine(newQty, child);
                if (lineType != null)
                {
                    list.AddLast(lineType);
                    GenerateMinorLines(lineType, newQty, child);
                }

            }
        }

        /// <summary>
        /// Pre-order walk that flattens a returned line tree into ConfigCoreItems. index is shared
        /// through ref and numbers emitted items. containerSequence is passed by value: for a
        /// bundle root with child major B that has two minors, the root gets 1 with container 1, B
        /// gets 2 with container 1, and B's minors get 3 and 4 with container 2. A sibling of B
        /// again sees container 1.
        /// </summary>
        void FillRetList(
            ref decimal index,
            LinkedList<ConfigCoreItem> retList,
            LinkedList<ConfigService.ProductInfoOutType> unmatchedItems,
            ConfigService.ProductInfoOutType pLine,
            bool underRoot = true,
            decimal containerSequence = -1,
            bool bNotToCreateResponseItems = false)
        {
            // A major line can upload on its own only at the top or directly under a bundle major,
            // because child majors get the parent's bundleFlag and minors get false.
            bool uploadSingle = underRoot && pLine is ConfigService.MajorLineType && Extensions.CanBeUploadSingle((ConfigService.MajorLineType)pLine);

            // The early return also skips the line's children.
            if ((!string.IsNullOrEmpty(pLine.GetConfigPath()) || uploadSingle) && !bNotToCreateResponseItems)
            {
                var item = CreateConfigCoreItem(pLine);
                if (item == null)
                {
                    return;
                }


                index++;
                item.SequencePerIndex = index;
                if (uploadSingle)
                {
                    item.ProductType = Solbetia.CiscoCORE.Translator.Contracts.ProductType.Container;
                }
                // Only the first emitted item of a walk becomes its own container, numbered 1.
                if (index == 1)
                {
                    containerSequence = 1;
                    item.ContainerSequencePerIndex = containerSequence;
                }
                else if (pLine is ConfigService.MajorLineType)
                {
                    item.ContainerSequencePerIndex = containerSequence;
                    containerSequence = item.SequencePerIndex;
                }
                else
                {
                    item.ContainerSequencePerIndex = containerSequence;
                }
                retList.AddLast(item);
            }
            else
            {
                // The flag goes down the recursion, so every descendant of an unmatched line is
                // also collected as unmatched rather than emitted.
                bNotToCreateResponseItems = true;
                unmatchedItems.AddLast(pLine);
            }
            // Child major lines are walked before minor lines, and this order sets the
            // SequencePerIndex numbering.
            if (pLine is ConfigService.MajorLineType && ((ConfigService.MajorLineType)pLine).majorLine != null)
            {
                foreach (var m in ((ConfigService.MajorLineType)pLine).majorLine)
                {
                    bool under = ((ConfigService.MajorLineType)pLine).bundleFlag;
                    FillRetList(ref index, retList, unmatchedItems, m, under, containerSequence, bNotToCreateResponseItems);
                }
            }
            if (pLine is ConfigService.MajorLineType && ((ConfigService.MajorLineType)pLine).minorLine != null)
            {
                foreach (var m in ((ConfigService.MajorLineType)pLine).minorLine)
                {
                    FillRetList(ref index, retList, unmatchedItems, m, false, containerSequence, bNotToCreateResponseItems);
                }
            }
        }

        /// <summary>
        /// Returns the non-empty sync keys of the tree items merged into the line, or null instead
        /// of an empty list when there are none.
        /// </summary>
        LinkedList<string> GetSyncKeys(long index)
        {
            LinkedList<ConfigTreeItem> items = null;
            if (!syncMap.TryGetValue(index, out items) || items == null)
            {
                return null;
            }
            var list = new LinkedList<string>();
            foreach (var item in items)
            {
                if (!string.IsNullOrEmpty(item.SyncKey))
                {
                    list.AddLast(item.SyncKey);
                }
            }
            return list.Count <= 0 ? null : list;
        }
        

        /// <summary>
        /// Only major lines can be valid, through a VALID status; minor lines get false. The first
        /// non-subscription service line becomes ServiceItem and the first subscription becomes
        /// SubscriptionItem, and any later ones are ignored.
        /// </summary>
        ConfigCoreItem CreateConfigCoreItem(ConfigService.ProductInfoOutType pLine)
        {
            if (pLine == null)
            {
                return null;
            }
            var mj = pLine as ConfigService.MajorLineType;
            var ret = new ConfigCoreItem()
            {
                ProductType = pLine.GetProductType(),
                ConfigPath = pLine.GetConfigPath(),
                PartNumber = pLine.itemName,
                Price = Convert.ToDecimal(pLine.unitListPrice),
                Qty = pLine.quantity,
                SelectionSequense = pLine.GetSelectionSequence(),
                SyncKeys = GetSyncKeys(pLine.lineId),
                IsValid = mj != null ? (mj.status == StatusType.VALID) : false,
            };
            var serviceLines = pLine.GetServiceLines();

            if (serviceLines != null)
            {
                foreach (var service in serviceLines)
                {
                    if (service.itemType != ItemType.SUBSCRIPTION && ret.ServiceItem == null)
                    {
                        ret.ServiceItem = CreateServiceItem(service);
                    }

                    if (service.itemType == ItemType.SUBSCRIPTION && ret.SubscriptionItem == null)
                    {
                        ret.SubscriptionItem = CreateServiceItem(service);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Splits the month total: "30" gives 2 years and 6 months. With no service period the
        /// default is 1 year and 0 months. Sync keys from every request service item recorded under
        /// this line id are concatenated, and DiscountPercent comes from the last of them that has
        /// keys.
        /// </summary>
        ServiceItem CreateServiceItem(ConfigService.ServiceLineType item)
        {
            var service = new ServiceItem()
            {
                Price =  Convert.ToDecimal(item.unitListPrice),
                ProductName = item.itemName,
                SericeDurationYears =  item.servicePeriod != null?  Convert.ToInt32(item.servicePeriod.duration) / 12 : 1,
                ServiceDurationMonth = item.servicePeriod != null ? Convert.ToInt32(item.servicePeriod.duration) % 12 : 0,
                ServiceLevelCode = item.serviceLevelName,
            };

            LinkedList<ServiceItem> list = null;
            if (serviceSyncMap.TryGetValue(item.lineId, out list) && list != null)
            {
                foreach (ServiceItem pk in list)
                {
                    if (pk.SyncKeys != null)
                    {
                        if (service.SyncKeys == null) { service.SyncKeys = new LinkedList<string>(); }
                        foreach (var key in pk.SyncKeys) { service.SyncKeys.AddLast(key); }
                        service.DiscountPercent = pk.DiscountPercent;
                    }
                }
            }

            return service;
        }

        /// <summary>
        /// A null collection gives null. Otherwise each request's root becomes one major line, and
        /// its line id is recorded for the response side.
        /// </summary>
        public ConfigService.MajorLineType[] GeneratMajorLineItem(IEnumerable<CORETranslatorRequest> collection)
        {
            if (collection == null) { return null; }
            var list = new LinkedList<ConfigService.MajorLineType>();
            foreach (var request in collection)
            {
                ConfigService.MajorLineType m = GenerateConfiguration(request.Root);
                if (m != null)
                {
                    requestToLineIDMap[request] = m.lineId;
                    list.AddLast(m);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Produces one response per request, in order, carrying the root's sync key. A request not
        /// generated by this instance gets a GeneralError. A request whose line id is missing from
        /// resMap, or whose returned line has no config path and cannot upload on its own, is
        /// reported as not CCW compliant with no items.
        /// </summary>
        public void ParseResponseMajorLines(
            CORETranslatorRequestCompound requestCompound,
            CORETranslatorResponseCompound responseCompound,
            Dictionary<long, ConfigService.MajorLineType> resMap)
        {
            if (requestCompound.ContentList == null) { return; }
            responseCompound.ContentList = new LinkedList<CORETranslatorResponse>();
            foreach (var request in requestCompound.ContentList)
            {
                ConfigService.MajorLineType pLine = null;
                var key = -1L;
                var response = new CORETranslatorResponse
                {
                    SyncKey = request.Root == null ? null : request.Root.SyncKey,
                };
                responseCompound.ContentList.AddLast(response);
                if (!requestToLineIDMap.TryGetValue(request, out key))
                {
                    response.Error = new GeneralError() { ErrorMessage = "Unexpected Error" };
                }
                else if (!resMap.TryGetValue(key, out pLine) || pLine == null)
                {
                    response.Error = new EntireTranslatorError() { Item = request.Root, ErrorMessage = string.Format("{0} is not CCW compliant", request.Root.ProductName) };
                }
                else
                {
                    if (string.IsNullOrEmpty(pLine.GetConfigPath()) && !pLine.CanBeUploadSingle())
                    {
                        response.Error = new EntireTranslatorError() { Item = request.Root, ErrorMessage = string.Format("{0} is not CCW compliant", request.Root.ProductName) };
                        // Skips item building and FillErrorInfo for this request.
                        continue;
                    }
                    LinkedList<ConfigCoreItem> retList = new LinkedList<ConfigCoreItem>();
                    LinkedList<ConfigService.ProductInfoOutType> unmatchedItems = new LinkedList<ConfigService.ProductInfoOutType>();
                    // Starts from zero for each request, so sequence numbers restart in every
                    // response.
                    decimal ind = 0;
                    FillRetList(ref ind, retList, unmatchedItems, pLine, true);
                    response.Items = retList;
                    response.FillErrorInfo(request.Root);
                }
            }
        }
    }
}
