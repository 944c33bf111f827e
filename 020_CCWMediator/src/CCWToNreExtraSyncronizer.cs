/*
 * Pushes a flat list of configuration items, linked by ParentID and curID, onto an existing device
 * and the devices under it. SyncDeviceEx first builds XAAS subscription XML for the items that
 * need it, using a token-based communicator when one is available. It then turns the list into a
 * core tree and gets a selection string and an option-tree string, either from that XAAS XML or
 * from a CORETranslator. If the first translator gives no option tree, it retries with the
 * token-based communicator. The translator output and the envelope response from
 * COREConfigTreeMediator go to CCWToNreSyncronizer.Sync. Only after Sync does it write notes,
 * quoting attributes and line numbers onto the devices.
 */
using CCWMediator;
using BeldeTia.Contract;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CCWCrossContractTranslator;
using NreAPI;
using ElterixAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using System.Globalization;
using BeldeTia;
using ProductType = BeldeTia.ProductType;

namespace CCWMediator
{
    public class CCWToNreExtraSyncronizer
    {
        /// <summary>
        /// Returns false when no device is found for the index. Otherwise it delegates with
        /// updateSynkKey left false.
        /// </summary>
        public static bool SyncDevice(int index, int PriceListId, IEnumerable<ConfigItem> list)
        {
            Device dev = Device.GetDevice(index);
            if (dev == null)
                return false;

            return SyncDevice(dev, PriceListId, list);
        }

        /// <summary>
        /// Reports success as a non-null SyncResult from SyncDeviceEx. A null result covers both a
        /// failed translation and a failed envelope preparation.
        /// </summary>
        public static bool SyncDevice(Device device, int PriceListId, IEnumerable<ConfigItem> list, bool updateSynkKey = false)
        {
            return SyncDeviceEx(device, PriceListId, list, updateSynkKey) != null;
        }

        /// <summary>
        /// Returns null when neither communicator yields an option tree or when PrepareForEnvelop
        /// returns null. Otherwise it returns the result of CCWToNreSyncronizer.Sync.
        /// </summary>
        public static SyncResult SyncDeviceEx(Device device, int PriceListId, IEnumerable<ConfigItem> list, bool updateSynkKey = false, bool bSyncDiscounts = false, ICommunicator communicator = null, BeldeTia.ConfigSetRequestParam param = null)
        {
            // The first root item (ParentID 0) that carries XAAS info. When such an item exists
            // and a token-based communicator is available, translation is skipped below.
            ConfigItem first = list?.FirstOrDefault(cur => cur.ParentID == 0.0M && cur.XAASInfo != null);
            SyncResult ret = null;

            // Uses the passed communicator if it supports XAAS. Otherwise it picks an online
            // configurator, but only when param names a GetTransactionInfoAPI endpoint. A null
            // here disables XAAS tree building and the second translation attempt.
            ICommunicator tokenBasedCommunicator = communicator != null && communicator.SupportXAAS() ? communicator :
                                         param != null && param.ccw_ws_endpointAddress != null &&
                                         !string.IsNullOrEmpty(param.ccw_ws_endpointAddress.GetTransactionInfoAPI) ?
                                         COREInvoker.ChooseOnlineConfigurator(param) : null;
            // Uses the caller's communicator, or the default one from COREInvoker, for the first
            // translation attempt.
            var tr = new CORETranslator(communicator ?? COREInvoker.GetCommunicator(), null) { IsCOREDebug = true, IsImportMode = true };
            // The first root item of any kind. It supplies the default service country and the
            // software-parent test.
            ConfigItem curConfig = list?.FirstOrDefault(cur => cur.ParentID == 0.0M);
            Dictionary<ConfigItem, string> treeXmls = new Dictionary<ConfigItem, string>();
            Dictionary<ConfigItem, string> sels = new Dictionary<ConfigItem, string>();
            if (curConfig != null && tokenBasedCommunicator != null)
            {
                // Only items with XAAS terms get a subscription tree.
                foreach (var xaasItem in list.Where(cur => cur.XAASInfo?.Terms != null).ToList())
                {
                    string tree = null;
                    string sel = null;
                    // An item with no service country takes the country code of the root item's
                    // install location. The value is written back onto the item.
                    if (string.IsNullOrEmpty(xaasItem.XAASInfo.ServiceToCountry))
                    {
                        xaasItem.XAASInfo.ServiceToCountry = curConfig.InstallLocation?.CountryCode;
                    }
                    // A full XAAS selection is requested in two cases: direct children of a
                    // software root, and non-software root items. Each request passes the item
                    // together with its direct children. Any other item gets a standalone XAAS
                    // node with no selection.
                    bool isSoftwareChild = curConfig.ProductType == ProductType.Software && xaasItem.ParentID == curConfig.curID;
                    if (isSoftwareChild ||
                        (xaasItem.ParentID == 0 && xaasItem.ProductType != ProductType.Software))
                    {
                        Solbetia.CCWCrossContractTranslator.XAASHelper.GetXAASSelection(param, xaasItem, isSoftwareChild, new List<ConfigItem> { xaasItem }.Union(list.Where((cur) => cur.ParentID == xaasItem.curID)).ToList(), PriceListId, tokenBasedCommunicator as TokenBasedCommunicator, ref tree, ref sel);
                    }
                    else
                    {
                        tree = Solbetia.CCWCrossContractTranslator.XAASHelper.CreateXAASNode(xaasItem.XAASInfo).ToString();
                    }
                    // Items whose tree comes back empty are left out of both maps, so
                    // ToBasicCoreTree and the lookups below treat them as having no XAAS data.
                    if (!string.IsNullOrEmpty(tree))
                    {
                        treeXmls.Add(xaasItem, tree);
                        sels.Add(xaasItem, sel);
                    }
                }
            }
            ConfigTreeItem root = Solbetia.CCWCrossContractTranslator.Translator.ToBasicCoreTree(list, treeXmls);
            var libX = new CORETranslatorRequest() { PriceListId = PriceListId, Root = root };
            CORETranslatorResponse result = null;

            // In this case the response is built from the precomputed strings of the first XAAS
            // root item. Its tree XML goes into DebugSelections and its selection into
            // DebugOptionTree. If that item produced no tree, both stay null.
            if (first != null && tokenBasedCommunicator != null)
            {
                string sT, sO;
                result = new CORETranslatorResponse();
                if (treeXmls.TryGetValue(first, out sT))
                {
                    result.DebugSelections = sT;
                }
                if (sels.TryGetValue(first, out sO))
                {
                    result.DebugOptionTree = sO;
                }
            }
            else
            {
                // A root that reports XAAS requirements skips the default translator and goes
                // straight to the token-based attempt.
                if (libX?.Root != null && libX.Root.HasXAASReq())
                    result = null;
                else
                    result = tr.Translate(libX);
                if (result == null || string.IsNullOrEmpty(result.DebugOptionTree))
                {
                    // Without a token-based communicator there is nothing to retry with, so the
                    // sync fails.
                    if (tokenBasedCommunicator == null)
                        return null;
                    tr = new CORETranslator(tokenBasedCommunicator, null) { IsCOREDebug = true, IsImportMode = true };
                    result = tr.Translate(libX);
                    if (result == null || string.IsNullOrEmpty(result.DebugOptionTree))
                        return null;
                }
            }
            // result is never null here, because the else branch returns on null and the if branch
            // creates it. The root item's install location, when set, overrides the device's.
            if (result != null)
            {
                var inLoc = list?.FirstOrDefault(cur => cur.ParentID == 0.0M)?.InstallLocation;
                if (inLoc != null)
                {
                    ProductLineGenrator.OverideInstallLocation(device, inLoc);
                }
            }
            // PrepareForEnvelop fills drMap, keyed by CCW location with a comparer, with lists of
            // devices.
            Dictionary<CCWLocationKey, List<Device>> drMap = new Dictionary<CCWLocationKey, List<Device>>(new CCWLocationKeyComparer());
            TranslateParam param1 = new TranslateParam { PriceListID = PriceListId, ForConfiguration = true, Communicator = communicator, ParamBasedCommunicator = tokenBasedCommunicator };
            CORETranslatorResponse response = COREConfigTreeMediator.PrepareForEnvelop(device, drMap, param1);
            if (response == null)
            {
                return null;
            }
            // Service and date-aligned subscription nodes come from the translation, not from the
            // envelope preparation.
            response.ServiceNodesList = result.ServiceNodesList;
            response.DateAlignedSubscriptionNodesList = result.DateAlignedSubscriptionNodesList;
            // Collects each distinct device index found in drMap. The set is passed to Sync.
            HashSet<int> usedIndex = new HashSet<int>();
            foreach (var drpair in drMap)
            {
                foreach (Device d in drpair.Value)
                {
                    if (!(usedIndex.Contains(d.Index)))
                        usedIndex.Add(d.Index);
                }
            }
            // The item list is passed for sync-key checking only when updateSynkKey is set.
            IEnumerable<ConfigItem> checkIfSyncItems = updateSynkKey ? list : null;
            // The basic core tree is forwarded only when discounts are to be synced.
            ret = CCWToNreSyncronizer.Sync(device, response, result.DebugSelections, result.DebugOptionTree, usedIndex, null, null, checkIfSyncItems, false, bSyncDiscounts ? root : null);
            // The post-sync updates run only after Sync. UpdateNotes needs ret.BundleChildren, and
            // the other two find devices through each item's SyncKeys.
            UpdateNotes(device, list, ret);
            UpdateQuoteInfo(list);
            UpdateAttrs(list);

            return ret;
        }

        /// <summary>
        /// Routes a line value by its source. Estimate values go to the estimate attribute and
        /// quote values to the quote attribute, each also set as a transient attribute with a "Tr"
        /// suffix. Any other source writes nothing. For example, an ESTIMATE_TYPE value "2.1" sets
        /// estimetaAttr and estimetaAttr + "Tr" to "2.1".
        /// </summary>
        private static void SetLineAttrs(CCWLineNumberType lineNumber, Device dev, string estimetaAttr, string quouteAttr)
        {
            if (lineNumber.Source == CCWLineNumberType.SourceType.ESTIMATE_TYPE)
            {
                dev.GetAttribute(estimetaAttr).Value = lineNumber.Value;
                dev.SetTransientAttrValue(estimetaAttr + "Tr", lineNumber.Value);
            }
            else
            {
                if (lineNumber.Source == CCWLineNumberType.SourceType.QUOTE_TYPE)
                {
                    dev.GetAttribute(quouteAttr).Value = lineNumber.Value;
                    dev.SetTransientAttrValue(quouteAttr + "Tr", lineNumber.Value);
                }
            }

        }

        /// <summary>
        /// For each item with sync keys and a non-empty line number or server ID, every key is
        /// converted to a device index. The line number is written to the line-number attributes
        /// and the server ID to the line-ID attributes. Keys with no matching device are skipped.
        /// </summary>
        public static void UpdateAttrs(IEnumerable<ConfigItem> list)
        {
            foreach (ConfigItem item in list)
            {
                if (item.SyncKeys != null && (!string.IsNullOrEmpty(item?.CCWLineNumber?.Value) || !string.IsNullOrEmpty(item?.ServerID?.Value)))
                {
                    foreach (var key in item.SyncKeys)
                    {
                        Device dev = Device.GetDevice(Convert.ToInt32(key));
                        if (dev != null)
                        {
                            if (!string.IsNullOrEmpty(item?.CCWLineNumber?.Value))
                                SetLineAttrs(item.CCWLineNumber, dev, NreAPIConstants.NRE_CCW_ESTIMATE_LINE_NUMBER, NreAPIConstants.NRE_CCW_QUOTE_LINE_NUMBER);

                            if (!string.IsNullOrEmpty(item?.ServerID?.Value))
                                SetLineAttrs(item.ServerID, dev, NreAPIConstants.NRE_CCW_ESTIMATE_LINE_ID, NreAPIConstants.NRE_CCW_QUOTE_LINE_ID);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Rewrites the "Cisco Quoting" attribute group on every device listed in an item's
        /// SyncKeys, for items that carry QuotingInfo.
        /// </summary>
        private static void UpdateQuoteInfo(IEnumerable<ConfigItem> list)
        {
            string GroupName = "Cisco Quoting";

            foreach (ConfigItem item in list)
            {
                if (item.QuotingInfo != null && item.SyncKeys != null)
                {
                    foreach (var key in item.SyncKeys)
                    {
                        Device dev = Device.GetDevice(Convert.ToInt32(key));
                        if (dev != null)
                        {
                            // The whole group is removed first, so values from an earlier sync
                            // that are now absent, such as a dropped discount, do not linger.
                            dev.RemoveAttribute(GroupName);
                            if (item.QuotingInfo.PLInfo != null)
                            {
                                dev.SetAttributeValueEx(NreAttributeType.INT, GroupName, "Cisco Quote Price List Id", item.QuotingInfo.PLInfo.PLID.ToString());
                                if (!string.IsNullOrEmpty(item.QuotingInfo.PLInfo.ShortDescription))
                                    dev.SetAttributeValueEx(NreAttributeType.STRING, GroupName, "Cisco Quote Price List Short Name", item.QuotingInfo.PLInfo.ShortDescription);
                            }
                            if (!string.IsNullOrEmpty(item.QuotingInfo.NetPrice))
                            {
                                dev.SetAttributeValueEx(NreAttributeType.FLOAT, GroupName, "Cisco Quote Net Price", item.QuotingInfo.NetPrice);
                            }
                            SetDecimalVal(GroupName, "Cisco Quote Total Price", item.QuotingInfo.TotalPrice, dev);
                            SetDecimalVal(GroupName, "Cisco Quote Unit Price", item.QuotingInfo.UnitPrice, dev);
                            SetDecimalVal(GroupName, "Cisco Quote Extended Price", item.QuotingInfo.ExtendedPrice, dev);
                            if (item.QuotingInfo.Discounts != null)
                            {
                                foreach (var disc in item.QuotingInfo.Discounts)
                                {
                                    // Discount values are written as the strings they arrive in.
                                    // The name gets a "Cisco " prefix, so a discount named "X"
                                    // becomes the attribute "Cisco X".
                                    dev.SetAttributeValueEx(NreAttributeType.FLOAT, GroupName, "Cisco " + disc.Name, disc.Value);
                                }
                            }
                            if (item.QuotingInfo.Allowances != null)
                            {
                                foreach (var all in item.QuotingInfo.Allowances)
                                {
                                    // Allowance values are formatted with en-US culture, so a
                                    // value of 12.5 is always written as "12.5" and never "12,5".
                                    dev.SetAttributeValueEx(NreAttributeType.FLOAT, GroupName, "Cisco Allowance " + all.Name, all.Value.ToString(new CultureInfo("en-US")));
                                }
                            }

                        }
                    }
                }
            }

        }

        /// <summary>
        /// A null value writes nothing, so after the group removal that attribute stays absent.
        /// Non-null values are formatted with en-US culture for the FLOAT attribute.
        /// </summary>
        private static void SetDecimalVal(string groupName, string attrName, decimal? val, Device dev)
        {
            if (val.HasValue)
                dev.SetAttributeValueEx(NreAttributeType.FLOAT, groupName, attrName, val.Value.ToString(new CultureInfo("en-US")));
        }


        /// <summary>
        /// Copies the root item's note onto the synced device. It then copies each bundle child's
        /// note onto the devices that ret.BundleChildren lists for that child's config path.
        /// </summary>
        private static void UpdateNotes(Device device, IEnumerable<ConfigItem> list, SyncResult ret)
        {
            var first = list.FirstOrDefault(cur => cur.ParentID == 0.0M);
            if (first != null)
            {
                SetNoteSingle(device, first.Note);
            }

            if (first != null && ret != null && ret.BundleChildren != null && ret.BundleChildren.Count > 0)
            {
                try
                {

                    // Only direct children of the root item are matched. A duplicate ConfigPath
                    // makes ToDictionary throw, and the outer catch then skips every child note.
                    var childMap = list.Where((cur) => cur.ParentID == first.curID).ToDictionary(cur => cur.ConfigPath, cur => cur);

                    foreach (var pair in ret.BundleChildren)
                    {
                        ConfigItem childConfig = null;
                        if (childMap.TryGetValue(pair.Key, out childConfig))
                        {
                            // A failure here drops only the remaining devices of this one child.
                            // Other children are still processed.
                            try
                            {
                                foreach (var devIndex in pair.Value)
                                {
                                    Device dev = Device.GetDevice(Convert.ToInt32(devIndex));
                                    if (dev != null)
                                    {
                                        string noTeCh = childConfig.Note;
                                        SetNoteSingle(dev, noTeCh);
                                    }
                                }
                            }
                            catch { }
                        }
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// A null or empty note removes the ".Notes" attribute instead of storing an empty value.
        /// </summary>
        private static void SetNoteSingle(Device dev, string note)
        {
            if (!string.IsNullOrEmpty(note))
            {
                dev.GetAttribute(".Notes").Value = note;
            }
            else
            {
                dev.RemoveAttribute(".Notes");
            }
        }
    }
}
