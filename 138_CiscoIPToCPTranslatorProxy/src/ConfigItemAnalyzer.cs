/*
 * Builds a tree of config-service line objects (major, minor and service lines) from a flat list
 * of source config items, and later flattens a validated response tree back into numbered legacy
 * line items saved as an XML file. The constructor indexes every source item by curID in
 * ConfigItemMap and the line built for it in curItemLocationMap, attaching each line to its
 * parent's arrays as it goes. The Get* and Is* methods read fields of the source items through
 * ConfigItemMap. ParseCp2IpRespons must run before SaveCp2IpResponsToLegacyFile, because the save
 * serializes the configItemAnalyzerResult list that the parse fills, and rootCount is a numbering
 * counter shared by the parse and the service walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CiscoIPToCPTranslatorProxy.ConfigService;
using BeldeTia;
using System.IO;
using System.Xml.Linq;



namespace CiscoIPToCPTranslatorProxy
{
    /// <summary>
    /// Not thread-safe: the constructor fills its maps, and ParseCp2IpRespons later clears and
    /// refills the result list and resets the shared rootCount.
    /// </summary>
    public sealed class ConfigItemAnalyzer
    {
        /// <summary>
        /// Flat legacy rows in output order, filled by ParseCp2IpRespons and read by
        /// Cp2IpResponsToXmlFile.
        /// </summary>
        LinkedList<LegacyConfigItem> configItemAnalyzerResult = new LinkedList<LegacyConfigItem>();
        public LinkedList<LegacyConfigItem> ConfigItemAnalyzerResult {get {return configItemAnalyzerResult;}}
        /// <summary>
        /// Top-level major lines only, meaning the items whose ParentID is 0; nested lines are
        /// reachable through their parents' arrays.
        /// </summary>
        List<MajorLineType> majorLineCollection = new List<MajorLineType>();
        public List<MajorLineType> MajorLineCollection { get {return majorLineCollection;}}
        /// <summary>
        /// Next integer prefix, used both for visible top-level majors and for every service row,
        /// so services take up numbers in the same sequence.
        /// </summary>
        private int rootCount;
        /// <summary>
        /// curID to the major, minor or service line built for it; parents are looked up here to
        /// attach children.
        /// </summary>
        Dictionary<decimal, CiscoIPToCPTranslatorProxy.ConfigService.LineType> curItemLocationMap = new Dictionary<decimal, CiscoIPToCPTranslatorProxy.ConfigService.LineType>();
        /// <summary>
        /// curID to the original source item; kept so the getters can read fields the line objects
        /// do not carry.
        /// </summary>
        Dictionary<decimal, BeldeTia.ConfigItem> ConfigItemMap = new Dictionary<decimal, BeldeTia.ConfigItem>();
        /// <summary>
        /// Highest curID seen while building; it stays 0 when the input list is empty.
        /// </summary>
        internal decimal maxCount;
        public ConfigItemAnalyzer(LinkedList<BeldeTia.ConfigItem> configItemAnalyzerDictionary, bool useSelectionSequense)
        {
            int count = 0;
            // count grows only when an item is attached to a parent or added as a top-level major.
            // The items are placed in a single pass, since parents come before children.
            if (count != configItemAnalyzerDictionary.Count)
            {
                foreach (BeldeTia.ConfigItem item in configItemAnalyzerDictionary)
                {
                    // Dictionary.Add throws on a duplicate curID, which aborts construction.
                    ConfigItemMap.Add(item.curID, item);
                    
                    switch (item.ProductType)
                    {
                        case ProductType.SERVICE:
                        case ProductType.GTCSS:
                            ServiceLineType serviceItem = item.ToServiceLine();
                            curItemLocationMap.Add(item.curID, serviceItem);
                            if (item.curID > maxCount) { maxCount = item.curID; }
                            // The indexer throws KeyNotFoundException if no earlier item had this
                            // ParentID, so a service whose parent comes later in the list fails
                            // here.
                            MajorLineType serviceParent = curItemLocationMap[item.ParentID] as MajorLineType;
                            if (serviceParent != null)
                            {
                                serviceParent.serviceLine = serviceParent.serviceLine.AddArrayNewElem(serviceItem);
                                // GTCSS replaces the parent's whole extendedAttributes array with
                                // this one attribute instead of adding to it.
                                if(item.ProductType == ProductType.GTCSS)
                                {
                                    serviceParent.extendedAttributes = new AttributeInfo[] 
                                    {
                                        new AttributeInfo()
                                        {
                                            name = "USER_DELIVERY_OPTION",
                                            type = DataTypeEnum.@string,
                                            Value = "ELECTRONIC",
                                        }
                                    };
                                }
                                count++;
                            }
                            else
                            {
                                // If the parent is neither a major nor a minor line, for example
                                // another service, the service is mapped but attached to no line.
                                MinorLineType serviceMinorParent = curItemLocationMap[item.ParentID] as MinorLineType;
                                if (serviceMinorParent != null)
                                {
                                    serviceMinorParent.serviceLine = serviceMinorParent.serviceLine.AddArrayNewElem(serviceItem);
                                    count++;
                                }
                            }
                            break;
                        case ProductType.Root:
                        case ProductType.NonPickable:
                        case ProductType.Pickable:
                        case ProductType.SingleVersion:
                        case ProductType.MultiVersion:
                        default:
                            // ParentID 0 marks a top-level item; it becomes a major line and is
                            // the only kind added to majorLineCollection.
                            if (item.ParentID == 0)
                            {
                                MajorLineType majorLine = item.ToMajorLine(useSelectionSequense);
                                if (item.curID > maxCount) { maxCount = item.curID; }
                                // Only top-level majors take their install site from their own
                                // source location; nested majors can inherit one below.
                                majorLine.installSite = item.InstallLocation != null ? item.InstallLocation.CreateAdressInfo() : null;
                                majorLineCollection.Add(majorLine);
                                curItemLocationMap.Add(item.curID, majorLine);
                                count++;
                            }
                            else if (ConfigItemMap[item.ParentID].ProductType == ProductType.Root)
                            {
                                // A child of a Root item becomes a nested major line. The parent's
                                // ProductType is read from ConfigItemMap, which throws if the
                                // parent has not been seen yet.
                                MajorLineType majorLine = item.ToMajorLine(useSelectionSequense);
                                curItemLocationMap.Add(item.curID, majorLine);
                                if (item.curID > maxCount) { maxCount = item.curID; }
                                MajorLineType majorParent = curItemLocationMap[item.ParentID] as MajorLineType;
                                if (majorParent != null)
                                {
                                    majorParent.majorLine = majorParent.majorLine.AddArrayNewElem(majorLine); 
                                    // A nested major with no install site of its own takes its
                                    // direct parent's site, so a site set at the top level reaches
                                    // children of Root items.
                                    if(majorParent != null && majorParent.installSite != null && majorLine.installSite == null)
                                    {
                                        majorLine.installSite = majorParent.installSite;
                                    }
                                    count++;
                                }
                            }
                            else
                            {
                                // Any other item becomes a minor line; it is attached only when
                                // its parent is a major line, so a minor under a minor is mapped
                                // but not linked.
                                MinorLineType minorLine = item.ToMinorLine(useSelectionSequense);
                                curItemLocationMap.Add(item.curID, minorLine);
                                if (item.curID > maxCount) { maxCount = item.curID; }
                                MajorLineType majorParent = curItemLocationMap[item.ParentID] as MajorLineType;
                                if (majorParent != null)
                                {
                                    majorParent.minorLine = majorParent.minorLine.AddArrayNewElem(minorLine);
                                    count++;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Like the getters below, it looks the source item up by curID and returns a default (null
        /// here) when the ID is unknown.
        /// </summary>
        public LinkedList<string> GetSynkKey(decimal curID)
        {
            BeldeTia.ConfigItem ci = null;
            if (ConfigItemMap.TryGetValue(curID, out ci))
            {
                if (ci != null)
                {
                    return ci.SyncKeys;
                }
            }
            return null;
        }



        /// <summary>
        /// Returns 0 both for an unknown ID and for an item without a discount, so callers cannot
        /// tell the two apart.
        /// </summary>
        public decimal GetDiscount(decimal curID)
        {
            BeldeTia.ConfigItem curConfigItem = null;
            if(ConfigItemMap.TryGetValue(curID, out curConfigItem))
            {
                if(curConfigItem != null)
                {
                    return curConfigItem.DiscountPercent;
                }
            }
            return 0m;
        }

        public BeldeTia.Contract.CCWLocation GetInstallLocation(decimal curID)
        {
            BeldeTia.ConfigItem curConfigItem = null;
            if (ConfigItemMap.TryGetValue(curID, out curConfigItem))
            {
                if (curConfigItem != null)
                {
                    return curConfigItem.InstallLocation;
                }
            }
            return null;
        }

        public string GetNote(decimal curID)
        {
            BeldeTia.ConfigItem curConfigItem = null;
            if (ConfigItemMap.TryGetValue(curID, out curConfigItem))
            {
                if (curConfigItem != null)
                {
                    return curConfigItem.Note;
                }
            }
            return null;
        }

        public string GetPathMapping(decimal curID)
        {
            BeldeTia.ConfigItem curConfigItem = null;
            if (ConfigItemMap.TryGetValue(curID, out curConfigItem))
            {
                if (curConfigItem != null)
                {
                    return curConfigItem.PathMapping;
                }
            }
            return null;
        }

        public bool GetIsServicable(decimal curID)
        {
            BeldeTia.ConfigItem curConfigItem = null;
            if (ConfigItemMap.TryGetValue(curID, out curConfigItem))
            {
                if (curConfigItem != null)
                {
                    return curConfigItem.IsServicable;
                }
            }
            return false;
        }


        /// <summary>
        /// True for any curID given to the constructor, including items that were mapped but not
        /// attached to a parent line.
        /// </summary>
        public bool IsInSource(decimal curID)
        {
            return ConfigItemMap.ContainsKey(curID);
        }

        public bool IsSecondaryService(decimal curID)
        {
            BeldeTia.ConfigItem curConfigItem = null;
            if (ConfigItemMap.TryGetValue(curID, out curConfigItem))
            {
                if (curConfigItem != null)
                {
                    return curConfigItem.IsSecondaryService;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Emits one legacy row per service line, recursing depth-first so each nested service
        /// follows its own parent row. paremtLineNumber becomes the ServicedLineNumber of the rows
        /// made here.
        /// </summary>
        void ServiceLineDetectAfterCp2Ip(ServiceLineType[] serviceLineTypeCollection, CiscoIPToCPTranslatorProxy.ConfigService.LineType parent, string paremtLineNumber)
        {
            
            // True only for exactly two services where one name starts with "UCSS-U" and the other
            // with "CON-", in either order.
            bool isTwoItemMonthlyCondition = serviceLineTypeCollection.Length == 2 && 
                                        ((serviceLineTypeCollection[0].itemName.IndexOf("UCSS-U") == 0 && serviceLineTypeCollection[1].itemName.IndexOf("CON-") == 0) || 
                                         (serviceLineTypeCollection[1].itemName.IndexOf("UCSS-U") == 0 && serviceLineTypeCollection[0].itemName.IndexOf("CON-") == 0));
            
            foreach (ServiceLineType serviceItem in serviceLineTypeCollection)
            {
                decimal duration = 0;
                // Names starting with "UCSS-U" keep duration 0, so their Qty below falls back to
                // the service quantity, and their Factor is false.
                if (serviceItem.itemName.IndexOf("UCSS-U") != 0)
                {
                    if (serviceItem.servicePeriod != null && !string.IsNullOrEmpty(serviceItem.servicePeriod.duration))
                    {
                        if(decimal.TryParse(serviceItem.servicePeriod.duration, out duration))
                        {
                            // A parsed duration is divided by 12; for example "36" becomes 3.
                            if (duration > 0)
                            {
                                duration /= 12;
                            }
                            // For the two-item pair the duration is scaled by this service's
                            // quantity. It is then divided by the parent's quantity only when the
                            // parent is a minor line with the default selection flag and a
                            // positive quantity. Example: 3 times quantity 4 gives 12, and a
                            // parent quantity of 2 leaves 6.
                            if (isTwoItemMonthlyCondition)
                            {
                                duration *= (decimal)serviceItem.quantity;
                                MinorLineType minoranchor = parent as MinorLineType;
                                // When called recursively the parent is a service line, so
                                // minoranchor is null and no division happens.
                                if (parent.quantity > 0 && minoranchor != null && minoranchor.selectionFlag == default(SelectionType)) { duration /= (decimal)parent.quantity; }
                            }

                        }
                        else
                        {
                            if (duration > 0)
                            {
                                duration /= 12;
                            }
                        }
                    }

                }
                // Each service row takes the next rootCount value as "N.0", which shifts the
                // prefix of later top-level majors. Qty is the computed duration when it is
                // nonzero, otherwise the service quantity.
                LegacyConfigItem ser = new LegacyConfigItem()
                {
                    PartNumber = serviceItem.itemName,
                    LineNumber = string.Format("{0}.0", rootCount++),
                    ItemPath = "N/A",
                    Qty = duration != 0 ? duration : (decimal)serviceItem.quantity,
                    ServicedLineNumber = paremtLineNumber,
                    IsService = true,
                    IsSystemSelected = false,
                    Factor = serviceItem.itemName.IndexOf("UCSS-U") == 0 ? false : true,
                };
                configItemAnalyzerResult.AddLast(ser);
                // The current service becomes the parent of its nested services, and its line
                // number becomes their serviced line number.
                if (serviceItem.serviceLine != null)
                {
                    ServiceLineDetectAfterCp2Ip(serviceItem.serviceLine, serviceItem, ser.LineNumber);
                }
            }   
        }
        
        /// <summary>
        /// Writes a major's visible minors as prefix.1, prefix.2 and so on, each followed directly
        /// by its services, and then the major's own services with serviced line "prefix.0".
        /// </summary>
        void MajorAnalyze(MajorLineType major, string prefix)
        {
            
            if (major.minorLine != null)
            {
                // The counter advances only for rows that are written, so hidden minors leave no
                // gaps in the numbering.
                int minorCounter = 1;
                foreach (MinorLineType minor in major.minorLine)
                {
                    // A hidden minor is skipped together with its services.
                    if (minor.uiHide) continue;
                    LegacyConfigItem minorItem = new LegacyConfigItem()
                    {
                        PartNumber = minor.itemName,
                        LineNumber = string.Format("{0}.{1}", prefix, minorCounter++),
                        IsSystemSelected = minor.selectionFlag == SelectionType.SYSTEM,
                        ItemPath = minor.itemPath,
                        Qty = minor.quantity,
                        ServicedLineNumber = "N/A",
                        IsService = false,
                        Factor = false,
                    };
                    configItemAnalyzerResult.AddLast(minorItem);
                    if (minor.serviceLine != null)
                    {
                        ServiceLineDetectAfterCp2Ip(minor.serviceLine, minor, minorItem.LineNumber);
                    }
                }
            }
            // Major-level services come after all minor rows and point back to the major's
            // "prefix.0" row.
            if (major.serviceLine != null)
            {
                ServiceLineDetectAfterCp2Ip(major.serviceLine, major, string.Format("{0}.0", prefix));
            }
        }

        /// <summary>
        /// Flattens the response into configItemAnalyzerResult. For each visible top-level major
        /// the order is: its row, then each visible nested major row followed by that major's
        /// minors and services, then the top-level major's own minors and services.
        /// </summary>
        public void ParseCp2IpRespons(ValidateConfigsResponse vcresponse)
        {
            // On a null response or a response without major lines, the previous result and
            // rootCount are left unchanged.
            if (vcresponse != null && vcresponse.ConfigResponse != null && vcresponse.ConfigResponse.majorLine != null)
            {
                // Numbering restarts at 1 and earlier rows are dropped, so each call reflects only
                // the latest response.
                rootCount = 1;
                configItemAnalyzerResult.Clear();
                string prefix;
                foreach (MajorLineType mjLine in vcresponse.ConfigResponse.majorLine)
                {
                    if (mjLine.uiHide) continue;
                    // A top-level major with one service gets prefix "1", the service becomes
                    // "2.0", and the next visible major gets "3", because services draw from the
                    // same counter.
                    prefix = string.Format("{0}", rootCount++);
                    LegacyConfigItem root = new LegacyConfigItem()
                    {
                        PartNumber = mjLine.itemName,
                        LineNumber = string.Format("{0}.0", prefix),
                        IsSystemSelected = mjLine.selectionFlag == SelectionType.SYSTEM,
                        Qty = mjLine.quantity,
                        ServicedLineNumber = "N/A",
                        IsService = false,
                        ItemPath = "N/A",
                        Factor = false
                    };
                    configItemAnalyzerResult.AddLast(root);
                    if (mjLine.majorLine != null)
                    {
                        int majorCounter = 1;
                        foreach (MajorLineType majorLine in mjLine.majorLine)
                        {
                            if (majorLine.uiHide) continue;
                            string majorPrfix;
                            majorPrfix = string.Format("{0}.{1}", prefix, majorCounter++);
                            // Nested majors are numbered "prefix.k.0" and use their own item name
                            // twice, joined by a colon, as the pick path.
                            root = new LegacyConfigItem()
                            {
                                PartNumber = majorLine.itemName,
                                LineNumber = string.Format("{0}.0", majorPrfix),
                                IsSystemSelected = majorLine.selectionFlag == SelectionType.SYSTEM,
                                Qty = majorLine.quantity,
                                ServicedLineNumber = "N/A",
                                IsService = false,
                                ItemPath = string.Format("{0}:{0}", majorLine.itemName),
                                Factor = false,
                            };
                            configItemAnalyzerResult.AddLast(root);
                            // The nested major's minors and services are numbered under its own
                            // prefix.
                            MajorAnalyze(majorLine, majorPrfix);
                        }
                    }
                    // Runs after the nested majors, so the top-level major's minors and services
                    // appear after all nested rows.
                    MajorAnalyze(mjLine, prefix);
                }
            }
        }

        /// <summary>
        /// Maps null to an empty string so each XML element gets a value.
        /// </summary>
        static string GetFixedStrValue(string val)
        {
            if(val == null) return string.Empty;
            return val;
        }

        /// <summary>
        /// One ProductLineItem per result row, in list order. Quantity uses decimal.ToString with
        /// the current culture, and Factor is written as bool.ToString's "True" or "False".
        /// </summary>
        XElement Cp2IpResponsToXmlFile()
        {
            XElement configSetReq = new XElement("ConfigSet", new XElement("Source", "CONFIG SET TOOL"));
            foreach (LegacyConfigItem li in configItemAnalyzerResult)
            {
                configSetReq.Add(new XElement("ProductLineItem",
                    new XElement("LineNumber") { Value = GetFixedStrValue(li.LineNumber) },
                    new XElement("Product") { Value = GetFixedStrValue(li.PartNumber) },
                    new XElement("PickPath") { Value = GetFixedStrValue(li.ItemPath) },
                    new XElement("IncludedItem") { Value = li.IsSystemSelected ? "Yes" : "No" },
                    new XElement("Quantity") { Value = li.Qty.ToString() },
                    new XElement("Factor") { Value = li.Factor.ToString() },
                    new XElement("ServicedLineNumber") { Value = GetFixedStrValue(li.ServicedLineNumber) }
                ));
            }
            return configSetReq;
        }

        /// <summary>
        /// Serializes the rows built by the last successful ParseCp2IpRespons; with no parse, only
        /// the root and Source elements are written.
        /// </summary>
        public void SaveCp2IpResponsToLegacyFile(ConfigSetRequestParam ConfigSetRequest)
        {
            XElement configSetReq = Cp2IpResponsToXmlFile();
            // ConfigSetID is overwritten with the full file path (temp directory, the old ID, then
            // ".leb2"), so the caller reads the saved location back from the same parameter.
            ConfigSetRequest.ConfigSetID = string.Format("{0}{1}.leb2", Path.GetTempPath(), ConfigSetRequest.ConfigSetID); 
            configSetReq.Save(ConfigSetRequest.ConfigSetID);
        }
    }
}
