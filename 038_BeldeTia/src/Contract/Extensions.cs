/*
 * Extension and static helpers for a quoting payload of ConfigItem rows that form trees through
 * curID and ParentID, plus the service-option, price-list and response data around it.
 * SplitPayLoad cuts a flat payload into one tree per top-level item, and FilterOutNonOrderable and
 * GetSyncMap work tree by tree on its output. FixCurIdAndParentID and UpdateIds rewrite IDs in
 * place. ToDictionary, ToDictionaryAlignQty and GetSubKey turn each item into a path-based text
 * key, so trees from two payloads can be paired. Other helpers build cascading service-option
 * lists, merge service lookup results into the item list, and convert data to and from XML, JSON
 * and SOAP text.
 */
using BeldeTia.OAGI2;
using BeldeTia.OAGI3;
using BeldeTia.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Net;

namespace BeldeTia.Contract
{
    /// <summary>
    /// All members are static and keep no state. The tree helpers read ParentID 0 as a root line,
    /// and any other ParentID as the curID of a parent in the same collection.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Sorts the literal "N/A" before every other string and otherwise falls back to
        /// string.CompareTo, which is culture-sensitive. For example, Gold, N/A, Basic sorts to
        /// N/A, Basic, Gold.
        /// </summary>
        private class MyComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                // Two "N/A" values still go through CompareTo and so compare equal, which keeps
                // the ordering consistent for OrderBy.
                if (x == "N/A" && y == "N/A")
                {
                    return x.CompareTo(y);
                }
                else if (x == "N/A")
                {
                    return -1;
                }
                else if (y == "N/A")
                {
                    return 1;
                }
                return x.CompareTo(y);
            }
        }

        /// <summary>
        /// Prefixes msg with the item's PartNumber and a label chosen from msgType. NONE gets the
        /// Error wording, INFO gets the Info wording, and every other value gets the Warning
        /// wording. A null item or an empty PartNumber returns msg untouched.
        /// </summary>
        public static string FormatMessage(this ConfigItem configItem, string msg, MessageType msgType)
        {
            if (configItem == null || String.IsNullOrEmpty(configItem.PartNumber))
            {
                return msg;
            }

            if (msgType == MessageType.NONE)
            {
                return $"Cisco Error Message for {configItem.PartNumber}: {msg}";
            }
            else if (msgType == MessageType.INFO)
            {
                return $"Cisco Info Message for {configItem.PartNumber}: {msg}";
            }
            return $"Cisco Warning Message for {configItem.PartNumber}: {msg}";
        }

        /// <summary>
        /// Swaps one fixed prompt sentence for a reworded one wherever it appears. The match is
        /// exact, including its typographic quote characters, so any other text comes back
        /// unchanged. Null stays null.
        /// </summary>
        public static string FixVCSMessage(this string msg)
        {
            if (msg == null)
            {
                return null;
            }

            return msg.Replace("Please click on the button ‘Resolve Subscription Issues’ to align the subscription duration’",
                "Please check the Subscription line items and ensure they all align to the same term duration.");
        }

        /// <summary>
        /// Builds one PriceList element. shortDesc is empty when ShortDescription is null or empty,
        /// id comes from PLID, and Description becomes the element text.
        /// </summary>
        private static XElement ToXMLElement(PriceListInfo plInfo)
        {
            var elem = new XElement("PriceList",
                                    new XAttribute("shortDesc", string.IsNullOrEmpty(plInfo.ShortDescription) ? string.Empty : plInfo.ShortDescription),
                                    new XAttribute("id", plInfo.PLID))
            {
                Value = plInfo.Description
            };

            return elem;
        }

        /// <summary>
        /// Collects the elements into a list eagerly, so the source is enumerated exactly once
        /// while StorePriceListInXMLFile builds its document.
        /// </summary>
        private static IEnumerable<XElement> ToXMLElements(this IEnumerable<PriceListInfo> plInfoArray)
        {
            var res = new List<XElement>();

            foreach (var cur in plInfoArray)
            {
                res.Add(ToXMLElement(cur));
            }

            return res;
        }

        /// <summary>
        /// Total service length in months. Example: 2 years and 3 months gives 2 * 12 + 3 = 27.
        /// UpdateKey repeats the same arithmetic inline.
        /// </summary>
        public static int GetTotalDurationInMonth(this ConfigItem configItem)
        {
            return configItem.SericeDurationYears * 12 + configItem.ServiceDurationMonth;
        }

        /// <summary>
        /// Wraps all price lists in a root element and a PayLoad element, then writes the text from
        /// CurToUTF8String to filePath, replacing any existing file. Any failure, from building the
        /// XML to opening or writing the file, is traced and reported as false instead of thrown.
        /// </summary>
        public static bool StorePriceListInXMLFile(this IEnumerable<PriceListInfo> infoList, string filePath)
        {
            try
            {
                var xmlDoc = new XDocument(
                    new XElement("CiscoListPriceListsResponse",
                            new XElement("PayLoad",
                                infoList.ToXMLElements())));

                using (TextWriter textWriter = new StreamWriter(filePath))
                {
                    textWriter.Write(CurToUTF8String(xmlDoc));
                    textWriter.Close();
                }

                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Saves the document through a UTF-8 StreamWriter into memory and decodes the bytes back
        /// to a string. Because of this, the XML declaration written by Save names UTF-8 rather
        /// than the UTF-16 a StringWriter would report.
        /// </summary>
        public static string CurToUTF8String(this XDocument doc)
        {
            string res = string.Empty;

            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new StreamWriter(memoryStream, Encoding.UTF8))
                {
                    doc.Save(writer);
                    res = Encoding.UTF8.GetString(memoryStream.ToArray());
                }
            }

            return res;
        }

        /// <summary>
        /// DataContractJsonSerializer uses the static type argument T for its contract, not the
        /// runtime type of data. The bytes it writes are turned into text with Encoding.Default.
        /// UpdateKey embeds this text in its keys, so equal serialized output means equal key
        /// parts.
        /// </summary>
        public static string ToJson<T>(this T data)
        {
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));

            using (MemoryStream stream = new MemoryStream())
            {
                ser.WriteObject(stream, data);
                return Encoding.Default.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Encodes the text as UTF-16 before reading it. Any failure, including malformed JSON or a
        /// null string, returns default(T) rather than throwing.
        /// </summary>
        public static T Deserialise<T>(this string json)
        {
            try
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));

                using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
                {
                    return (T)ser.ReadObject(stream);
                }
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// Fills err from an exception. Cancellation-like exceptions only set HasBeenCanceled and
        /// leave ErrMsg alone; any other exception copies its Message into ErrMsg.
        /// </summary>
        public static void ParseExeption(this Exception e, CommunicationError err)
        {
            // Because && binds tighter than ||, this is three alternatives: an aborted
            // communication object, a WebException whose Status is RequestCanceled, or any
            // SystemException whose inner exception carries exactly the canceled-request message
            // text.
            if (e is CommunicationObjectAbortedException || e is WebException && ((WebException)e).Status == WebExceptionStatus.RequestCanceled
                || e is SystemException && ((SystemException)e).InnerException != null && ((SystemException)e).InnerException.Message == "The request was aborted: The request was canceled.")
            {
                err.HasBeenCanceled = true;
                return;
            }
            err.ErrMsg = e.Message;
        }

        /// <summary>
        /// A null list means no service-level restriction. Otherwise the item's ServiceLevel must
        /// appear in the list, compared with default string equality.
        /// </summary>
        private static bool Filter(GetServiceDetailsItem item, IEnumerable<string> serviceLevelAvailable)
        {
            if (serviceLevelAvailable == null)
            {
                return true;
            }

            return serviceLevelAvailable.Contains(item.ServiceLevel);
        }

        /// <summary>
        /// First step of a cascade of option lists. GetPrograms returns programs;
        /// GetAdHardwareReplacement takes a chosen program; GetOnsiteFieldEngineer takes program
        /// plus replacement; GetSoftwareUpgrade takes all three. Each step returns the distinct
        /// non-null values of its field among matching items, sorted by MyComparer so N/A comes
        /// first. The query is deferred and reads ItemList only when enumerated.
        /// </summary>
        public static IEnumerable<string> GetPrograms(this GetServiceDetailsResult ret, IEnumerable<string> serviceLevelAvailable = null)
        {
            if (ret.ItemList == null)
            {
                return new List<string>();
            }

            return ret.ItemList.Where(item => Filter(item, serviceLevelAvailable) && item.BaseParams != null && item.BaseParams.ServiceProgramDescription != null).
                                Select(item => item.BaseParams.ServiceProgramDescription).
                                Distinct().
                                OrderBy(cur => cur, new MyComparer());
        }

        /// <summary>
        /// programName is compared for exact equality with ServiceProgramDescription, so it must be
        /// a description as returned by GetPrograms, not a ServiceProgramName.
        /// </summary>
        public static IEnumerable<string> GetAdHardwareReplacement(this GetServiceDetailsResult ret, string programName,
                                                                   IEnumerable<string> serviceLevelAvailable = null)
        {
            if (ret.ItemList == null)
            {
                return new List<string>();
            }

            return ret.ItemList.Where(item => Filter(item, serviceLevelAvailable) && item.BaseParams != null && item.BaseParams.ServiceProgramDescription == programName && item.BaseParams.AdvHardwareReplacement != null).
                                Select(item => item.BaseParams.AdvHardwareReplacement).
                                Distinct().
                                OrderBy(cur => cur, new MyComparer());
        }

        /// <summary>
        /// Both earlier selections must match the item's fields exactly. Feeding in the values
        /// offered by the previous steps keeps each list consistent with what was shown before it.
        /// </summary>
        public static IEnumerable<string> GetOnsiteFieldEngineer(this GetServiceDetailsResult ret, string programName,
                                                                 string AdvHardwareReplacement,
                                                                 IEnumerable<string> serviceLevelAvailable = null)
        {
            if (ret.ItemList == null)
            {
                return new List<string>();
            }

            return ret.ItemList.Where(item => Filter(item, serviceLevelAvailable) && item.BaseParams != null && item.BaseParams.ServiceProgramDescription == programName &&
                                              item.BaseParams.AdvHardwareReplacement == AdvHardwareReplacement && item.BaseParams.OnsiteFieldEngineer != null).
                                Select(item => item.BaseParams.OnsiteFieldEngineer).
                                Distinct().
                                OrderBy(cur => cur, new MyComparer());
        }

        public static IEnumerable<string> GetSoftwareUpgrade(this GetServiceDetailsResult ret, string programName,
                                                             string AdvHardwareReplacement, string OnsiteFieldEngineer,
                                                             IEnumerable<string> serviceLevelAvailable = null)
        {
            if (ret.ItemList == null)
            {
                return new List<string>();
            }

            // Like the other option lists, this filters by the chosen selections and skips items
            // with null BaseParams.
            return ret.ItemList.Where(item => Filter(item, serviceLevelAvailable) && item.BaseParams != null && item.BaseParams.ServiceProgramDescription == programName &&
                                              item.BaseParams.AdvHardwareReplacement == AdvHardwareReplacement && item.BaseParams.OnsiteFieldEngineer == OnsiteFieldEngineer &&
                                              item.BaseParams.SoftwareUpdate != null).
                                Select(item => item.BaseParams.SoftwareUpdate).
                                Distinct().
                                OrderBy(cur => cur, new MyComparer());
        }

        /// <summary>
        /// Partitions a flat payload into one array per top-level item. Each item is filed under
        /// the ancestor GetContainerID reaches, and items keep their payload order inside their
        /// array. Example: ids 1 (parent 0), 2 (parent 1), 3 (parent 2) and 4 (parent 0) give
        /// [1,2,3] and [4]. The order of the arrays follows dictionary enumeration and is not
        /// specified.
        /// </summary>
        public static List<ConfigItem[]> SplitPayLoad(this ConfigItem[] payLoad)
        {
            List<ConfigItem[]> res = new List<ConfigItem[]>();

            // build a map with the container ID for all items.
            Dictionary<decimal, decimal> itemToContainerID = new Dictionary<decimal, decimal>();

            foreach (var cur in payLoad)
            {
                // If a curID repeats, the ParentID of its last occurrence is the one kept.
                itemToContainerID[cur.curID] = cur.ParentID;
            }
            //
            // breake the payLoad to object unders rootWith(no == when choosed at the as a root) 
            //
            Dictionary<decimal, LinkedList<ConfigItem>> map = new Dictionary<decimal, LinkedList<ConfigItem>>();

            foreach (var cur in payLoad)
            {
                LinkedList<ConfigItem> curConfigItems = null;
                // An item whose parent is not in the payload is filed under that absent parent's
                // ID, so orphans sharing a parent still end up together.
                var curRootID = GetContainerID(itemToContainerID, cur.curID);

                if (!map.TryGetValue(curRootID, out curConfigItems) || curConfigItems == null)
                {
                    curConfigItems = new LinkedList<ConfigItem>();
                    map[curRootID] = curConfigItems;
                }

                curConfigItems.AddLast(cur);
            }


            foreach (var cur in map.Values)
            {
                ConfigItem[] configItems = new ConfigItem[cur.Count];
                var curCount = 0;

                foreach (var elem in cur)
                {
                    configItems[curCount] = elem;
                    curCount++;
                }

                res.Add(configItems);
            }


            return res;
        }

        /// <summary>
        /// Walks parent links upward until it reaches an ID that has no entry or whose parent is 0,
        /// and returns that ID. Example with 5→3, 3→1, 1→0: 5 moves to 3, then to 1, and 1 is
        /// returned because its parent is 0.
        /// </summary>
        private static decimal GetContainerID(Dictionary<decimal, decimal> childToParentMap, decimal sourceID)
        {
            while (true)
            {
                decimal containerID = -1;

                if (!childToParentMap.TryGetValue(sourceID, out containerID))
                {
                    return sourceID;
                }

                if (containerID == 0)
                {
                    return sourceID;
                }

                sourceID = containerID;
            }
        }

        /// <summary>
        /// Maps a description shown by GetPrograms back to its ServiceProgramName. The first
        /// matching item wins; null means no data or no match.
        /// </summary>
        public static string GetProgramNameByDescription(this GetServiceDetailsResult res, string descript)
        {
            if (res == null || res.ItemList == null)
            {
                return null;
            }

            var cur = res.ItemList.Where(elem => elem.BaseParams != null && elem.BaseParams.ServiceProgramDescription == descript).
                                   FirstOrDefault();

            if (cur == null)
            {
                return null;
            }

            return cur.BaseParams.ServiceProgramName;
        }

        /// <summary>
        /// Groups response items by RefID, dropping those with RefID 0. UpdateConfigItemList looks
        /// these keys up by curID, so RefID names the config item a service belongs to. Items keep
        /// response order within each list, and a null Items array gives an empty map.
        /// </summary>
        public static Dictionary<decimal, List<FindServiceResponseItem>> SplitFindServiceResponseToMap(this FindServiceResponse resp)
        {
            Dictionary<decimal, List<FindServiceResponseItem>> dict = new Dictionary<decimal, List<FindServiceResponseItem>>();

            if (resp.Items != null)
            {
                foreach (var cur in resp.Items)
                {
                    if (cur.RefID != 0)
                    {
                        List<FindServiceResponseItem> curList = null;
                        if (!dict.TryGetValue(cur.RefID, out curList))
                        {
                            curList = new List<FindServiceResponseItem>();
                            dict[cur.RefID] = curList;
                        }

                        curList.Add(cur);
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Rebuilds the item list. Non-service items pass through. An existing service item is kept
        /// only when dic is non-null and does not contain its ParentID. After each item, every
        /// non-subscription service found in dict for its curID is appended as a new child. New
        /// curIDs count up from the input maximum, so they cannot collide with existing IDs.
        /// </summary>
        public static IEnumerable<ConfigItem> UpdateConfigItemList(this Dictionary<decimal, List<FindServiceResponseItem>> dict, IEnumerable<ConfigItem> inList,
                                                                   Dictionary<decimal, decimal> dic)
        {
            List<ConfigItem> res = new List<ConfigItem>();

            // Max throws InvalidOperationException on an empty inList.
            decimal maxItemCurID = inList.Max(cur => cur.curID);

            foreach (var cur in inList)
            {
                // With dic null the else-if is false for every SERVICE item, so all incoming
                // services are dropped and services then come only from dict.
                if (cur.ProductType != ProductType.SERVICE)
                {
                    res.Add(cur);
                }
                else if (dic != null && !dic.ContainsKey(cur.ParentID)) // drop the embedded copy
                {
                    res.Add(cur);
                }

                List<FindServiceResponseItem> curList = null;
                if (dict.TryGetValue(cur.curID, out curList))
                {
                    foreach (var curService in curList)
                    {
                        if (!curService.IsSubscription)
                        {
                            // Pre-increment: with an input maximum of 40, the first added service
                            // gets 41 and the next gets 42.
                            maxItemCurID++;

                            // Duration is split from months, so 38 months becomes 3 years and 2
                            // months. ExtendedPrice is the service price times the parent's Qty,
                            // for example 150 * 4 = 600. DateRange is copied into a new object
                            // rather than shared with the response item.
                            res.Add(new ConfigItem
                            {
                                curID = maxItemCurID,
                                ProductType = ProductType.SERVICE,
                                Qty = cur.Qty,
                                ServiceLevelCode = curService.ServiceLevel,
                                PartNumber = curService.ServicePartNumber,
                                ParentID = cur.curID,
                                ServiceDurationMonth = curService.DurationInMonths % 12,
                                SericeDurationYears = curService.DurationInMonths / 12,
                                IsSecondaryService = curService.IsSecondaryService,
                                Description = curService.ServiceDescription,
                                DurationPrice = curService.Price,
                                ExtendedPrice = curService.Price * cur.Qty,
                                DateRange = curService.DateRange == null ? null : (new DateRangeInfo
                                {
                                    StartDate = curService.DateRange.StartDate,
                                    EndDate = curService.DateRange.EndDate,
                                    EndDateSupported = curService.DateRange.EndDateSupported
                                })
                            });
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Fills an empty ServiceProgramDescription in the profile's default preferences from the
        /// first item with the same ServiceProgramName. A description already present is kept. When
        /// nothing matches, the description is set to null.
        /// </summary>
        public static void FixProgramDescription(this GetServiceDetailsResult src, UserProfileResponse toFix)
        {
            if (src == null || src.ItemList == null)
            {
                return;
            }

            if (toFix == null || toFix.DefaultServicePreferences == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(toFix.DefaultServicePreferences.ServiceProgramDescription))
            {
                return;
            }

            toFix.DefaultServicePreferences.ServiceProgramDescription = src.ItemList.Where(cur => cur.BaseParams != null && cur.BaseParams.ServiceProgramName == toFix.DefaultServicePreferences.ServiceProgramName).
                                         Select(cur => cur.BaseParams.ServiceProgramDescription).
                                         FirstOrDefault();
        }

        /// <summary>
        /// First price list with the given PLID, or null when the profile or its list is missing or
        /// nothing matches.
        /// </summary>
        public static PriceListInfo GetPLInfoByID(this UserProfileResponse resp, int plID)
        {
            if (resp == null || resp.PriceLists == null)
            {
                return null;
            }

            return resp.PriceLists.Where(cur => cur.PLID == plID).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup keyed on ShortDescription with exact string equality.
        /// </summary>
        public static PriceListInfo GetPLInfoByShortDescr(this UserProfileResponse resp, string shortDescr)
        {
            if (resp == null || resp.PriceLists == null)
            {
                return null;
            }

            return resp.PriceLists.Where(cur => cur.ShortDescription == shortDescr).FirstOrDefault();
        }

        /// <summary>
        /// Renumbers items in place so each curID becomes its SourceID. Items with SourceID 0 get
        /// fresh IDs above the largest curID or SourceID and are flagged NonMatchedSource, which
        /// IgnoreInUpload later reads. Parent links go through the same map, keyed by the old
        /// curIDs. Example: {cur 1, src 100, parent 0} and {cur 2, src 0, parent 1}; the maximum is
        /// 100, item 2 gets 101, and the result is 100/0 and 101/100.
        /// </summary>
        public static void FixCurIdAndParentID(this IEnumerable<ConfigItem> list)
        {
            if (list == null)
            {
                return;
            }
            try
            {
                // Counting both curID and SourceID in the maximum keeps fresh IDs clear of every
                // existing value of either kind. On an empty list, Max throws and the catch below
                // traces it.
                decimal maxItemID = list.Max(cur => Math.Max(cur.curID, cur.SourceID));

                // ToDictionary throws on a repeated curID. Since this runs before any mutation,
                // the catch then leaves every item unchanged.
                Dictionary<decimal, decimal> mapSourceIDToCurId = list.Where(cur => cur.SourceID != (decimal)0).ToDictionary(cur => cur.curID, cur => cur.SourceID);

                if (mapSourceIDToCurId != null)
                {
                    foreach (var cur in list)
                    {
                        decimal outval = default(decimal);
                        if (!mapSourceIDToCurId.TryGetValue(cur.curID, out outval))
                        {
                            maxItemID++;

                            mapSourceIDToCurId[cur.curID] = maxItemID;

                            cur.NonMatchedSource = true;
                        }
                    }

                    //
                    // use the backend source id as new job id
                    // 
                    foreach (var payLoadElem in list)
                    {
                        decimal outval = default(decimal);
                        if (mapSourceIDToCurId.TryGetValue(payLoadElem.curID, out outval))
                        {
                            decimal curToReplace = default(decimal);
                            // For a root, the short-circuit skips the lookup, so curToReplace
                            // stays 0 and the root keeps ParentID 0. An item whose parent is
                            // absent from the list keeps both of its old IDs.
                            if (payLoadElem.ParentID == 0 || mapSourceIDToCurId.TryGetValue(payLoadElem.ParentID, out curToReplace))
                            {
                                payLoadElem.curID = outval;
                                payLoadElem.ParentID = curToReplace;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Groups item trees by the InstallLocation of each tree's first item, with equality
        /// decided by CCWLocationComparer. Empty trees are dropped. The first item's location
        /// stands for the whole tree.
        /// </summary>
        public static IEnumerable<IGrouping<CCWLocation, IEnumerable<ConfigItem>>> SplitPerLocation(this IEnumerable<IEnumerable<ConfigItem>> inList)
        {
            return inList.Where(cur => cur.FirstOrDefault() != null).
                          GroupBy(cur => cur.FirstOrDefault().InstallLocation, cur => cur, new CCWLocationComparer());
        }

        /// <summary>
        /// Sum of ExtendedPrice; a null or empty list gives 0.
        /// </summary>
        public static decimal GetTotalPrice(this IEnumerable<ConfigItem> list)
        {
            if (list == null || !list.Any())
            {
                return 0;
            }

            return list.Sum(cur => cur.ExtendedPrice);
        }

        /// <summary>
        /// Flattens all trees and sums them through the single-list overload; a null outer list
        /// gives 0.
        /// </summary>
        public static decimal GetTotalPrice(this IEnumerable<IEnumerable<ConfigItem>> inList)
        {
            if (inList == null)
            {
                return 0;
            }

            return GetTotalPrice(inList.SelectMany(cur => cur));
        }

        /// <summary>
        /// A null input stays null rather than becoming an empty array.
        /// </summary>
        public static ConfigItem[] SelectManyToArray(this IEnumerable<IEnumerable<ConfigItem>> inList)
        {
            if (inList == null)
            {
                return null;
            }

            return inList.SelectMany(cur => cur).ToArray();
        }

        /// <summary>
        /// Copies every public property by reflection, so the copy is shallow: reference-typed
        /// values such as DateRange are shared with src. With bKeepSyncKey false, the copy's
        /// SyncKeys is set to null.
        /// </summary>
        public static ConfigItem Clone(this ConfigItem src, bool bKeepSyncKey)
        {
            var propertyInfoArray = typeof(ConfigItem).GetProperties();

            var res = new ConfigItem();

            foreach (var cur in propertyInfoArray)
            {
                object val = cur.GetValue(src);

                cur.SetValue(res, val);
            }

            if (!bKeepSyncKey)
            {
                res.SyncKeys = null;
            }

            return res;
        }

        /// <summary>
        /// Counts root lines (ParentID 0) per PartNumber in each list and returns the non-zero
        /// differences of list1 minus list2. Parts found only in list2 come back negative. Example:
        /// roots A, A, B against A, C give A: 1, B: 1, C: -1.
        /// </summary>
        public static Dictionary<string, int> CompareMajorLines(IEnumerable<ConfigItem> list1,
                                                                IEnumerable<ConfigItem> list2)
        {
            var map1 = list1.Where(cur => cur.ParentID == 0)
                            .GroupBy(cur => cur.PartNumber)
                            .ToDictionary(cur => cur.Key, cur => cur.Count());

            var map2 = list2.Where(cur => cur.ParentID == 0)
                            .GroupBy(cur => cur.PartNumber)
                            .ToDictionary(cur => cur.Key, cur => cur.Count());

            // Parts whose counts are equal in both lists are dropped by the following Where.
            var additionalLines = map1.Select(cur =>
            {
                int difference = 0;
                int prev = 0;

                if (map2.TryGetValue(cur.Key, out prev))
                {
                    difference = cur.Value - prev;
                }
                else
                {
                    difference = cur.Value;
                }

                return new Tuple<string, int>(cur.Key, difference);
            }).Where(cur => cur.Item2 != 0);

            var missingLines = map2.Where(cur => !map1.ContainsKey(cur.Key)).
                                    Select(cur =>
                                    {
                                        int difference = -1 * cur.Value;
                                        return new Tuple<string, int>(cur.Key, difference);
                                    });

            // missingLines holds only parts absent from map1, so the two sequences never share a
            // key and ToDictionary sees each part once.
            return additionalLines.Union(missingLines).ToDictionary(cur => cur.Item1, cur => cur.Item2);
        }

        /// <summary>
        /// Deferred: every enumeration of the result clones again and yields new objects each time.
        /// </summary>
        public static IEnumerable<ConfigItem> Clone(this IEnumerable<ConfigItem> inList, bool bKeepSyncKey)
        {
            return inList.Select(cur => cur.Clone(bKeepSyncKey));
        }


        /// <summary>
        /// Pairs items across two payloads tree by tree. Both payloads are split with SplitPayLoad.
        /// Each tree of payLoad1 takes the first still-unused tree of payLoad2 for which
        /// GetSyncMapSingle succeeds, and adds all of its item pairs. Matching is greedy: a tree of
        /// payLoad1 that finds no partner contributes nothing.
        /// </summary>
        public static Dictionary<ConfigItem, ConfigItem> GetSyncMap(IEnumerable<ConfigItem> payLoad1, IEnumerable<ConfigItem> payLoad2)
        {
            var outbList1 = SplitPayLoad(payLoad1.ToArray());
            var outList2 = SplitPayLoad(payLoad2.ToArray());


            Dictionary<ConfigItem, ConfigItem> res = new Dictionary<ConfigItem, ConfigItem>();

            LinkedList<IEnumerable<ConfigItem>> outbList2Link = new LinkedList<IEnumerable<ConfigItem>>(outList2);

            foreach (var cur in outbList1)
            {
                foreach (var elem in outbList2Link)
                {
                    var resMap = GetSyncMapSingle(cur, elem);

                    if (resMap != null)
                    {
                        // Removing from the list being enumerated is valid only because the loop
                        // breaks right after; continuing the foreach would throw
                        // InvalidOperationException.
                        outbList2Link.Remove(elem);

                        foreach (var pair in resMap)
                        {
                            res.Add(pair.Key, pair.Value);
                        }

                        break;
                    }
                }
            }

            return res;
        }


        /// <summary>
        /// Pairs items of two trees that share a structural key from ToDictionary. It returns null
        /// when a key cannot be built, the key counts differ, a key is missing from list2, both
        /// root install locations are set but differ, or the GetSubKey values differ. A repeated
        /// curID in either list makes ToDictionary throw.
        /// </summary>
        public static Dictionary<ConfigItem, ConfigItem> GetSyncMapSingle(IEnumerable<ConfigItem> list1,
                                                                          IEnumerable<ConfigItem> list2)
        {
            var dict1 = ToDictionary(list1);
            var dict2 = ToDictionary(list2);

            if (dict1 == null || dict2 == null || dict1.Count() != dict2.Count())
            {
                return null;
            }

            Dictionary<ConfigItem, ConfigItem> res = new Dictionary<ConfigItem, ConfigItem>();

            foreach (var cur in dict1)
            {
                ConfigItem outCIVal = null;

                if (!dict2.TryGetValue(cur.Key, out outCIVal))
                {
                    return null;
                }

                if (cur.Value.ParentID == 0)
                {
                    // A location missing on either side does not block the match.
                    if (cur.Value.InstallLocation != null && outCIVal.InstallLocation != null)
                    {
                        if (!cur.Value.InstallLocation.EqualsEx(outCIVal.InstallLocation))
                        {
                            return null;
                        }
                    }
                }

                string curSubKey = GetSubKey(cur.Value);
                string outSubKey = GetSubKey(outCIVal);

                if (curSubKey != outSubKey)
                {
                    return null;
                }

                res[cur.Value] = outCIVal;
            }

            return res;
        }

        /// <summary>
        /// Adds date and flag detail that the structural key lacks: the start date, the end date
        /// when EndDateSupported is set, then D, H and R for Defaulted, HasRedundancy and
        /// Redundant. Example: no range with Defaulted and Redundant set gives DR; no range and no
        /// flags give an empty string.
        /// </summary>
        private static string GetSubKey(ConfigItem ci)
        {
            string res = "";

            if (ci.DateRange != null)
            {
                // The date part uses the same "yyyy-MM-dd" format as GetSubKeyFixed.
                res += ci.DateRange.StartDate.ToString("yyyy-MM-dd");

                if (ci.DateRange.EndDateSupported)
                {
                    res += ci.DateRange.EndDate.ToString("yyyy-MM-dd");
                }
            }

            if (ci.SpecialFlags != null)
            {
                if (ci.SpecialFlags.Defaulted)
                {
                    res += "D";
                }

                if (ci.SpecialFlags.HasRedundancy)
                {
                    res += "H";
                }

                if (ci.SpecialFlags.Redundant)
                {
                    res += "R";
                }
            }

            return res;
        }

        /// <summary>
        /// Produces the same text as GetSubKey. UpdateKey appends it to the aligned key just before
        /// the note field.
        /// </summary>
        private static string GetSubKeyFixed(ConfigItem ci)
        {
            string res = "";

            if (ci.DateRange != null)
            {
                res += ci.DateRange.StartDate.ToString("yyyy-MM-dd");

                if (ci.DateRange.EndDateSupported)
                {
                    res += ci.DateRange.EndDate.ToString("yyyy-MM-dd");
                }
            }

            if (ci.SpecialFlags != null)
            {
                if (ci.SpecialFlags.Defaulted)
                {
                    res += "D";
                }

                if (ci.SpecialFlags.HasRedundancy)
                {
                    res += "H";
                }

                if (ci.SpecialFlags.Redundant)
                {
                    res += "R";
                }
            }

            return res;
        }


        /// <summary>
        /// True only when the item has a message with cause NONORDERABLE and type ERROR. A null
        /// item or null message list gives false.
        /// </summary>
        public static bool IsNonOrderable(this ConfigItem ci)
        {
            return ci?.ConfigMessages?.Any(cur => cur.Cause == MessageCause.NONORDERABLE && cur.MsgType == MessageType.ERROR) == true;
        }

        /// <summary>
        /// True only for a child line whose XAASInfo charge type is ETF, with no sync keys,
        /// SourceID 0, and NonMatchedSource set. NonMatchedSource is the flag FixCurIdAndParentID
        /// puts on items it had to give fresh IDs. Roots are never ignored.
        /// </summary>
        private static bool IgnoreInUpload(ConfigItem item)
        {
            if (item.ParentID != 0)
            {
                if (item.XAASInfo?.ChargeType == "ETF")
                {
                    if (item.SyncKeys == null || !item.SyncKeys.Any())
                    {
                        if (item.SourceID == 0)
                        {
                            return item.NonMatchedSource;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Removes whole trees containing non-orderable lines, then drops IgnoreInUpload lines from
        /// the remaining trees. With bConsiderRootOnly, only a non-orderable root condemns its
        /// tree.
        /// </summary>
        public static ConfigItem[] FilterOutNonOrderable(this ConfigItem[] list, bool bConsiderRootOnly)
        {
            if (list == null)
            {
                return list;
            }

            // Fast path: the list comes back as it is only when it has no root line and, unless
            // bConsiderRootOnly, no non-orderable line. With any root present, filtering runs even
            // when nothing is non-orderable, and that still strips IgnoreInUpload lines.
            if (!list.Any(cur => (IsNonOrderable(cur) && !bConsiderRootOnly) || cur.ParentID == 0))
            {
                return list;
            }
            else
            {
                var configItems = SplitPayLoad(list);

                // Surviving trees are flattened back into one array in SplitPayLoad's tree order.
                return configItems.Where(cur => !cur.Any(cur1 => IsNonOrderable(cur1) && (!bConsiderRootOnly || cur1.ParentID == 0))).
                        SelectMany(cur => cur.Where(cur1 => !IgnoreInUpload(cur1))).ToArray();
            }
        }

        /// <summary>
        /// Builds a structural key per item: ancestor ConfigPaths joined with *, then the quantity,
        /// then whether the line is system-selected or included. Example: root R with ConfigPath P,
        /// child C with ConfigPath 1.2 and Qty 2, and service S under C with only ServiceLevelCode
        /// L. C gets 1.2*2*False. S gets P*1.2*L*1*False, because the root prefix is kept for items
        /// without a ConfigPath.
        /// </summary>
        private static Dictionary<string, ConfigItem> ToDictionary(IEnumerable<ConfigItem> list1)
        {
            Dictionary<string, ConfigItem> dict = new Dictionary<string, ConfigItem>();

            // Index by curID for the parent walk; a repeated curID throws here.
            var map1 = list1.ToDictionary(cur => cur.curID, cur => cur);

            foreach (var cur in list1)
            {
                string curPartNumber;

                // ConfigPath comes first and ServiceLevelCode is the fallback. An item with
                // neither makes the whole call return null.
                curPartNumber = cur.ConfigPath;

                if (curPartNumber == null)
                {
                    curPartNumber = cur.ServiceLevelCode;
                }

                if (curPartNumber == null)
                {
                    return null;
                }

                ConfigItem tempCurItem = null;

                ConfigItem tempCurElem = cur;

                // Climbs through ancestors that are present in the list and stops at the first
                // ParentID with no entry, such as a root's 0.
                while (map1.TryGetValue(tempCurElem.ParentID, out tempCurItem))
                {
                    // Any ancestor without a ConfigPath makes the whole call return null.
                    if (string.IsNullOrEmpty(tempCurItem.ConfigPath))
                    {
                        return null;
                    }

                    // The root's configPath is set to the PID.
                    if (tempCurItem.ParentID != 0 || string.IsNullOrEmpty(cur.ConfigPath))
                        curPartNumber = tempCurItem.ConfigPath + "*" + curPartNumber;

                    tempCurElem = tempCurItem;
                    tempCurItem = null;
                }

                // The root item doesn't really have a quantity. (It's set to 1 in CCW)
                curPartNumber = curPartNumber + "*" + (!string.IsNullOrEmpty(cur.ConfigPath) ? cur.Qty.ToString() : "1") ;
                curPartNumber = curPartNumber + "*" + (cur.IsSystemSelected || cur.ProductType == ProductType.Included).ToString();

                // Items that produce the same key overwrite each other, so the dictionary can hold
                // fewer entries than the list. GetSyncMapSingle then sees a lower count.
                dict[curPartNumber] = cur;
            }

            return dict;
        }

        /// <summary>
        /// Compares key sets only: equal counts and every key of dict1 present in dict2, with
        /// values ignored. Two nulls or the same instance count as equal.
        /// </summary>
        public static bool AreEqualsKeys<K, V>(Dictionary<K, V> dict1, Dictionary<K, V> dict2)
        {
            if (dict1 == dict2 || (dict1 == null && dict2 == null))
            {
                return true;
            }

            if (dict1 == null || dict2 == null || dict1.Count != dict2.Count)

            {
                return false;
            }

            foreach (var key in dict1)

            {
                if (!dict2.ContainsKey(key.Key))

                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same key walk as ToDictionary, but the quantity field is the item's Qty divided by the
        /// root's Qty, and UpdateKey appends more fields. Trees that differ only by a common
        /// quantity multiple therefore get the same keys. Example: a child with Qty 6 under a root
        /// with Qty 2, and a child with Qty 3 under a root with Qty 1, both get 3.
        /// </summary>
        public static Dictionary<string, ConfigItem> ToDictionaryAlignQty(IEnumerable<ConfigItem> list1)
        {
            Dictionary<string, ConfigItem> dict = new Dictionary<string, ConfigItem>();

            var map1 = list1.ToDictionary(cur => cur.curID, cur => cur);

            // The first root in the list supplies the divisor. With no root the result is null,
            // and a root Qty of 0 makes the division below throw.
            var rootQty = list1?.FirstOrDefault(cur => cur.ParentID == 0)?.Qty;

            if (rootQty == null)
            {
                return null;
            }

            foreach (var cur in list1)
            {
                string curPartNumber;

                curPartNumber = cur.ConfigPath;

                if (curPartNumber == null)
                {
                    curPartNumber = cur.ServiceLevelCode;
                }

                if (curPartNumber == null)
                {
                    return null;
                }

                ConfigItem tempCurItem = null;

                ConfigItem tempCurElem = cur;

                while (map1.TryGetValue(tempCurElem.ParentID, out tempCurItem))
                {
                    if (string.IsNullOrEmpty(tempCurItem.ConfigPath))
                    {
                        return null;
                    }

                    // The root's configPath is set to the PID.
                    if (tempCurItem.ParentID != 0 || string.IsNullOrEmpty(cur.ConfigPath))
                        curPartNumber = tempCurItem.ConfigPath + "*" + curPartNumber;

                    tempCurElem = tempCurItem;
                    tempCurItem = null;
                }

                decimal qtyToKey = cur.Qty / rootQty.Value;

                UpdateKey(cur, ref curPartNumber, qtyToKey);

                dict[curPartNumber] = cur;
            }

            return dict;
        }

        /// <summary>
        /// Appends fields, each after a *: the quantity (1 for items without ConfigPath), the
        /// system-selected-or-included flag, XAASInfo and InstallLocation as JSON (empty when
        /// null), total months, GetSubKeyFixed, and the Note for root lines only. The key comes
        /// back through the ref parameter; the return value is the same string and
        /// ToDictionaryAlignQty ignores it.
        /// </summary>
        private static string UpdateKey(ConfigItem item, ref string key, decimal qtyToKey)
        {
            key = key + "*" + (!string.IsNullOrEmpty(item.ConfigPath) ? qtyToKey.ToString() : "1");
            key = key + "*" + (item.IsSystemSelected || item.ProductType == ProductType.Included).ToString();
            // JSON text comes from ToJson, so two objects match only when they serialize to
            // identical text.
            key = key + "*" + (item.XAASInfo != null ? Extensions.ToJson(item.XAASInfo) : "");
            key = key + "*" + (item?.InstallLocation != null ? Extensions.ToJson(item?.InstallLocation) : "");
            // Same total as GetTotalDurationInMonth: 1 year and 6 months gives 18.
            var duration = item.SericeDurationYears * 12 + item.ServiceDurationMonth;
            string durationString = $"{duration}";

            key = key + "*" + durationString;
            key = key + "*" + GetSubKeyFixed(item);

            // Note is redundant at anything but the root line
            key = key + "*" + (item.Note != null && item.ParentID == 0 ? item.Note : "");


            return key;
        }

        /// <summary>
        /// Flattens trees from all locations and keeps those with a root carrying a non-empty
        /// ServerID value. Each ServerID maps to the first such tree; later trees with the same
        /// ServerID are absent from the result.
        /// </summary>
        public static Dictionary<string/*serverid*/, IEnumerable<ConfigItem>> GroupByOrderID(this Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>> itemsToImport)
        {
            var items = itemsToImport.Values.SelectMany(cur => cur);

            if(items == null)
            {
                return null;
            }

            return items.Where(cur => cur.Any(cur1 => cur1.ParentID == 0 && !string.IsNullOrEmpty(cur1.ServerID?.Value))).GroupBy(cur => cur.FirstOrDefault(cur1 => cur1.ParentID == 0)?.ServerID?.Value, cur => cur).
                         ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault());
        }

        /// <summary>
        /// First line with ParentID 0, or null when the list has none.
        /// </summary>
        public static ConfigItem GetRootItem(this IEnumerable<ConfigItem> list)
        {
            return list.FirstOrDefault(cur => cur.ParentID == 0);
        }

        /// <summary>
        /// Lazily flattens every item's SyncKeys. A null list gives null instead of an empty
        /// sequence.
        /// </summary>
        public static IEnumerable<string> GetAllSyncKeys(this IEnumerable<ConfigItem> list)
        {
            if (list == null)
            {
                return null;
            }

            return list.Where(Cur => Cur.SyncKeys != null && Cur.SyncKeys.Any()).SelectMany(cur => cur.SyncKeys);
        }

        /// <summary>
        /// Parses sync keys as integers with Convert.ToInt32. Keys that are not numeric or that
        /// overflow are skipped silently, while a null key converts to 0 and counts. The HashSet
        /// removes repeats.
        /// </summary>
        public static HashSet<int> GetAllSyncKeysIndexes(this IEnumerable<ConfigItem> list)
        {
            return new HashSet<int>(GetAllSyncKeys(list).Select(cur =>
            {
                bool bStatus = false;
                int val = 0;

                try
                {
                    val = Convert.ToInt32(cur);
                    bStatus = true;
                }
                catch { }

                return new Tuple<bool, int>(bStatus, val);
            }).Where(cur => cur.Item1).Select(cur => cur.Item2).Distinct());
        }

        /// <summary>
        /// Returns a new set in which location replaces any entry of the same LocationType; src is
        /// not modified. A null location returns src itself, and a null src or null Locations
        /// yields a set holding only location.
        /// </summary>
        public static CCWLocationSet MergeLocationSet(CCWLocationSet src, CCWLocation location)
        {
            if (location == null)
            {
                return src;
            }

            if (src == null || src.Locations == null)
            {
                return new CCWLocationSet { Locations = (new CCWLocation[] { location }).ToList()
                };
            }

            return new CCWLocationSet
            {
                Locations = (src.Locations.Where(loc => loc.LocationType != location.LocationType)).Union(
                    (new CCWLocation[] { location })).ToList()
            };
        }

        /// <summary>
        /// True for lines whose XAASInfo marks them as a question; a null XAASInfo gives false.
        /// </summary>
        public static bool ShouldBeIgnoredInVCSAndUpload(this ConfigItem cur)
        {
            return cur.XAASInfo != null && cur.XAASInfo.IsQuestion;
        }

        /// <summary>
        /// True only when the charge type is exactly Usage; null item or XAASInfo gives false.
        /// </summary>
        public static bool AvoidRegularPrice(this ConfigItem cur)
        {
            return cur?.XAASInfo?.ChargeType == "Usage";
        }

        /// <summary>
        /// Keeps the trees of src whose root item is also the root of some tree in map. Membership
        /// uses ConfigItem's equality through the HashSet, and trees without a root are dropped.
        /// The result is deferred.
        /// </summary>
        public static IEnumerable<IEnumerable<ConfigItem>> GetRelevantItems(IEnumerable<IEnumerable<ConfigItem>> src,
                                                                            Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>> map)
        {
            var relevantList = new HashSet<ConfigItem>(map.SelectMany(pair => pair.Value).
                                                   Select(cur => GetRootItem(cur)).Where(cur => cur != null));

            return src.Where(cur =>
            {
                var root = GetRootItem(cur);

                return root != null && relevantList.Contains(root);
            });
        }
        
        /// <summary>
        /// Maps PartNumber to the first discount named keyName that parses as a float. Values that
        /// fail float.TryParse, which uses the current culture, are skipped. When several items
        /// share a PartNumber, the first parsed value wins: items X with 12.5 and X with 20 give X:
        /// 12.5.
        /// </summary>
        public static Dictionary<string, float> GetDiscountMap(this IEnumerable<ConfigItem> list, string keyName)
        {
            return list.Select(cur => new Tuple<string, DiscountInfoType>(cur.PartNumber, cur?.QuotingInfo?.Discounts?.FirstOrDefault(cur1 => cur1.Name == keyName))).
                        Where(cur => cur.Item2 != null).Select(cur =>
                        {
                            float discount = 0;
                            bool bStatus = float.TryParse(cur.Item2.Value, out discount);

                            return new Tuple<string, bool, float>(cur.Item1, bStatus, discount);
                        }).Where(cur => cur.Item2).Select(cur => new Tuple<string, float>(cur.Item1, cur.Item3)).
                        GroupBy(cur => cur.Item1, cur => cur.Item2, (k, g) => new Tuple<string, float>(k, g.FirstOrDefault())).
                            ToDictionary(cur => cur.Item1, cur => cur.Item2);
        }

        /// <summary>
        /// Returns false for a missing or failed profile, so only a successful profile without
        /// BillToSiteAddress counts as missing.
        /// </summary>
        public static bool MissingBillToSite(UserProfileResponse userProfileResponse)
        {
            if (userProfileResponse == null || userProfileResponse.Error != null)
            {
                return false;
            }

            return userProfileResponse.BillToSiteAddress == null;
        }

        /// <summary>
        /// Finds the first element anywhere in the SOAP text whose local name is nodeName, ignoring
        /// its namespace, and deserializes that element alone. A null nodeName, no matching
        /// element, or any parse or deserialization error gives null; errors are traced.
        /// </summary>
        public static T ExtractFromSoapResponse<T>(this string buffer, string nodeName, string nameSpace) where T : class
        {
            try
            {
                XDocument xdoc = XDocument.Parse(buffer);

                var type = typeof(T);

                var acknowledgeResponse = nodeName == null ? null : xdoc.Descendants().FirstOrDefault(cur => cur.Name.LocalName == nodeName);

                if (acknowledgeResponse == null)
                {
                    return null;
                }

                string res = acknowledgeResponse.ToString();

                // The override root element lets T be read from an element whose name and
                // namespace are given by the caller rather than by T's own mapping.
                XmlSerializer SerializerObj = new XmlSerializer(type, new XmlRootAttribute() { ElementName = nodeName, Namespace = nameSpace, DataType = type.Name });

                object val;

                using (TextReader reader = new StringReader(res))
                {
                    val = SerializerObj.Deserialize(reader);
                }

                return val as T;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());

                return null;
            }
        }

        /// <summary>
        /// Parses an OAGIS 10 AcknowledgeQuote from the buffer and has OAGI2RequestHelper fill a
        /// response flagged as an estimate. The parsed object is null when the buffer is null or
        /// parsing fails, and that null is passed on as it is.
        /// </summary>
        public static GetConfigSetServiceResponse ParseFromEstimateResponseBuffer(this string buffer)
        {
            var configSetServiceRes = new GetConfigSetServiceResponse
            {
                IsEstimate = true
            };

            OAGI2RequestHelper.FillGetEstimateResponse(buffer?.ExtractFromSoapResponse<AcknowledgeQuoteType>("AcknowledgeQuote", "http://www.openapplications.org/oagis/10"), configSetServiceRes);

            return configSetServiceRes;
        }


        /// <summary>
        /// Counterpart for OAGIS 9 ShowQuote documents, filled by OAGI3RequestHelper. IsEstimate
        /// keeps its default value here.
        /// </summary>
        public static GetConfigSetServiceResponse ParseFromQuoteResponseBuffer(this string buffer)
        {
            var configSetServiceRes = new GetConfigSetServiceResponse();

            OAGI3RequestHelper.FillGetEstimateResponse(buffer?.ExtractFromSoapResponse<OAGI3.ShowQuoteType>("ShowQuote", "http://www.openapplications.org/oagis/9"), configSetServiceRes);

            return configSetServiceRes;
        }

        /// <summary>
        /// Renumbers the distinct curIDs in ascending order to startCount+1, startCount+2 and so
        /// on, remaps ParentIDs that point into the list, and returns the last ID used so a
        /// following call can continue from it. Example: IDs 7, 3, 9 with startCount 10 become
        /// 3→11, 7→12, 9→13, and 13 is returned. A negative start is raised to 0; a null or empty
        /// list returns 0.
        /// </summary>
        public static decimal UpdateIds(this IEnumerable<ConfigItem> list, decimal startCount)
        {
            if (startCount < 0)
            {
                startCount = 0;
            }

            if (list == null || !list.Any())
            {
                return 0;
            }

            // ++startCount in the value selector runs once per distinct ID, in sorted order,
            // because ToDictionary consumes the ordered sequence one element at a time.
            Dictionary<decimal, decimal> mapIDs = list.Select(cur => cur.curID).OrderBy(cur => cur).Select(cur => cur).Distinct().ToDictionary(cur => cur, cur => ++startCount);

            foreach (var cur in list)
            {
                decimal outval = default(decimal);

                if(mapIDs.TryGetValue(cur.curID, out outval))
                {
                    cur.curID = outval;
                }

                // Root links stay 0, and a parent outside the list keeps its old ID.
                if(cur.ParentID != 0)
                {
                    if (mapIDs.TryGetValue(cur.ParentID, out outval))
                    {
                        cur.ParentID = outval;
                    }
                }
            }

            return startCount;
        }
    }
}
