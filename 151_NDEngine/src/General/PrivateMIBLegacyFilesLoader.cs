/*
 * Builds SNMP mapping nodes keyed by OID from a folder of legacy lookup files, reading the .mps
 * files when bDecrypt is set and the .txt files otherwise. Load reads the vendor index file and
 * takes its "1.3.6.1.4.1" section. For each entry there, it finds the referenced file in the
 * folder, parses it into an HLookupInfo and passes it to GenerateFromHLookupInfo. That method
 * turns the file's "Queries" section and internal maps into serial, SKU, port and card requests
 * and their result mappings, using GenerateProductInfoLookupValue for SKU tables. Entries of class
 * F5Intf also get platform SKU requests through UpdateF5Data.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NDEngine.General.PrivateMIBMapping;
using NDEngine.Utils;

namespace NDEngine.General
{
    public class PrivateMIBLegacyFilesLoader
    {
        /// <summary>
        /// Returns null rather than an empty dictionary when the index file or its section is
        /// missing or when no entry yields a node, so callers must check for null.
        /// </summary>
        public static Dictionary<string, PrivateMIBMappingNode> Load(string folderName, bool bDecrypt)
        {
            // Stays null unless the index file parses and holds the "1.3.6.1.4.1" section.
            Dictionary<string, PrivateMIBMappingNode> queryMappings = null;
            var vendorOids = HLookupInfo.GenerateFromFile(Path.Combine(folderName, bDecrypt ? "VendorOid1.mps" : "'VendorOid1.txt"), true); //IMPORTANT: the first character of the filename must start with '
            Dictionary<string, string[]> allOidVendor;
            // Each value in this section is read as an array whose element 0 is a class name and
            // element 1 is the name of a lookup file, with the key being the OID.
            if (vendorOids?.dict != null && vendorOids.dict.TryGetValue("1.3.6.1.4.1", out allOidVendor))
            {
                // Maps upper-cased file names without extension to full paths, for example
                // "f5.txt" under key "F5", so index entries match regardless of case; if two files
                // differ only in case, the first one enumerated is kept.
                var files = Directory.EnumerateFiles(folderName)
                    .Where(cur => Path.GetExtension(cur)?.ToUpper() == (bDecrypt ? ".MPS" : ".TXT"))
                    .GroupBy(cur => Path.GetFileNameWithoutExtension(cur).ToUpper())
                    .ToDictionary(cur=>cur.Key, cur=> cur.FirstOrDefault());
                // Entries with fewer than two values, an unknown file, an unparsable file or no
                // generated node all become null and are filtered out; if several entries share an
                // OID, the first node is kept.
                queryMappings = allOidVendor.Where(cur => cur.Value.Length >= 2)
                    .Select(cur =>
                    {
                        string refFile = null;
                        var oid = cur.Key;
                        var className = cur.Value[0];
                        // Upper-cased to match the keys built above.
                        var refFileName = cur.Value[1]?.ToUpper();
                        if(!files.TryGetValue(refFileName, out refFile))
                            return null;
                        var refHInfo = HLookupInfo.GenerateFromFile(refFile, true);
                        if (refHInfo == null)
                            return null;

                        // Set by ShouldbeIgnored for some vendor files and passed on, so those
                        // nodes get ports but no card requests.
                        var noCards = false;
                        if (ShouldbeIgnored(className, refFileName, ref noCards))
                            return null;

                        var ret = GenerateFromHLookupInfo(refHInfo, noCards);
                        if (ret == null)
                            return null;

                        ret.OID = oid;
                        // Only this exact, case-sensitive class name gets the extra platform SKU
                        // data.
                        if (className == "F5Intf")
                        {
                            UpdateF5Data(refHInfo, ret);
                        }
                        return ret;
                    })
                    .Where(cur => cur != null)
                    .GroupBy(cur=>cur.OID)
                    .ToDictionary(cur=>cur.Key, cur=>cur.FirstOrDefault());

            }

            if (queryMappings == null || !queryMappings.Any())
                return null;

            return queryMappings;
        }

        /// <summary>
        /// Flags the file keys CISCO, RAPID and JUNIPER through noCards and returns false for every
        /// input.
        /// </summary>
        private static bool ShouldbeIgnored(string className, string fileKey, ref bool noCards)
        {           
            if (fileKey == "CISCO" || fileKey == "RAPID" || fileKey == "JUNIPER")
                noCards = true;

            return false;
        }

        /// <summary>
        /// Fills the node in order: serial number, SKU request and mapping, port tables, then card
        /// tables and card mappings; the card steps read the SKU mapping to know which sections to
        /// query.
        /// </summary>
        private static PrivateMIBMappingNode GenerateFromHLookupInfo(HLookupInfo hinfo, bool noCars)
        {
            PrivateMIBMappingNode ret = new PrivateMIBMappingNode();
            var serialNumber = hinfo.GetFirstValue("Queries", "SERIAL_NUMBER"); //Serial Number
            if(!string.IsNullOrEmpty(serialNumber))
                ret.SerialNumberRequest = new SnmpMappingRequest { OID = serialNumber };

            var chassisTypeArray = hinfo.GetValue("Queries", "CHASSIS_TYPE"); //ChassisId
            Dictionary<string, string[]> chassisTypeArrayMap = null;
            // Without a CHASSIS_TYPE query, falls back to an internal map named "ChassisType"
            // paired with a fixed OID and ResultRef "ChassisType"; otherwise element 1 of the
            // query names the internal map to use.
            if (chassisTypeArray == null)
            {
                chassisTypeArrayMap = hinfo.GetInternalMap("ChassisType");
                if (chassisTypeArrayMap != null && chassisTypeArrayMap.Any())
                    chassisTypeArray = new [] {"1.3.6.1.2.1.1.2", "ChassisType"};
            }
            else if (chassisTypeArray.Count() >= 2)
                chassisTypeArrayMap = hinfo.GetInternalMap(chassisTypeArray[1]);
            // A SKU request is made only when both an OID and a non-empty value map exist.
            if (chassisTypeArray != null && chassisTypeArray.Count() >= 2 && chassisTypeArrayMap != null && chassisTypeArrayMap.Any())
            {
                ret.SKURequests = new List<SnmpMappingRequest> { new SnmpMappingRequest { OID = chassisTypeArray[0], ResultRef = chassisTypeArray[1] } };
            }

            // SKURequests is set only by the line above, so this runs only when a usable chassis
            // map was found.
            if (chassisTypeArrayMap != null && ret.SKURequests != null)
            {
                var chassisTypeMappings = GenerateProductInfoLookupValue(chassisTypeArrayMap);
                if (chassisTypeMappings.Any())
                {
                    ret.SKUMappings = new List<ResultMapping<ProductInfoLookupValue>>
                    {
                        new ResultMapping<ProductInfoLookupValue>
                        {
                            // Links the mapping to the request through its ResultRef, i.e. element
                            // 1 of the chassis array.
                            RefID = ret.SKURequests?.FirstOrDefault()?.ResultRef,
                            ValuesMapping = chassisTypeMappings
                        }
                    };
                }
            }

            // Collects the "Group-" section names that SKU values name as their card source; each
            // becomes an extra section to read ports and cards from.
            var cardsRequestRefs = ret.SKUMappings?.SelectMany(cur => cur.ValuesMapping?.Values?.Select(cur1 => cur1.CardsRequestRef))
                .Where(cur => cur != null).Distinct();
            cardsRequestRefs = new[] { "Queries" }.Union(cardsRequestRefs ?? new string[] { }).Distinct(); //"Queries" is the default one

            // Each PORTS_TBL value is [OID, suffix, column numbers...]; for example ["oidA", "X",
            // "3", "1", "abc"] gives AttrName "PORTS_TBL_X" and ColumnNames [1, 3], with
            // non-numeric entries dropped.
            ret.PortsRequsts = cardsRequestRefs.Select(cur =>
                {
                    var portsRequest = hinfo.GetValue(cur, "PORTS_TBL"); //Ports
                    if (portsRequest == null || portsRequest.Count() < 3)
                        return null;

                    var columnNames = new List<int>();
                    for (var i = 2; i < portsRequest.Length; i++)
                    {
                        var iVal = 0;
                        if (int.TryParse(portsRequest[i], out iVal))
                            columnNames.Add(iVal);
                    }

                    if(!columnNames.Any())
                        return null;

                    return new SnmpTableMappingRequest
                    {
                        OID = portsRequest[0],
                        RefID = cur,
                        AttrName = $"PORTS_TBL_{portsRequest[1]}",
                        ColumnNames = columnNames.OrderBy(cur1 => cur1).ToArray(),
                        IsDefault = cur == "Queries" //Queries to get the properties of the class instace
                    };
                })
                .Where(cur => cur != null)
                .ToList();

            if (noCars)
                return ret; //In case of juniper, rapid and cisco

            // Each CARDS_TBL value is [OID, result map name, SKU column, optional position column,
            // optional description column]; for example ["oidB", "CardMap", "5", "7"] gives SKU
            // index 5 and position 7 with no description index, and a non-numeric element 2 drops
            // the section.
            ret.CardsRequests = cardsRequestRefs.Select(cur =>
                    {
                        var cardsRequest = hinfo.GetValue(cur, "CARDS_TBL"); //Cards
                        if (cardsRequest == null || cardsRequest.Count() < 3)
                            return null;

                        var chassisTypeTblIdx = 0;
                        if(!int.TryParse(cardsRequest[2], out chassisTypeTblIdx)) //Index of the table that represent the SKUs
                            return null;

                        var ret1 =  new SnmpMappinCardsRequest
                        {
                            OID = cardsRequest[0],
                            ResultRef = cardsRequest[1],
                            SKUTypeSnmpTblIndex = chassisTypeTblIdx,
                            IsDefault = cur == "Queries",
                            RefID = cur //Queries to get the properties of the class instace
                        };

                        var positionTblIdx = 0;
                        if (cardsRequest.Count() >= 4 && int.TryParse(cardsRequest[3], out positionTblIdx)) //Index of the table that represent the Position
                            ret1.PositionSnmpTblIndex = positionTblIdx;

                        var descriptionTblIdx = 0;
                        if (cardsRequest.Count() >= 5 && int.TryParse(cardsRequest[4], out descriptionTblIdx)) //Index of the table that represent the Description
                            ret1.DescriptionSnmpTblIndex = descriptionTblIdx;
                        return ret1;
                    })
                    .Where(cur => cur != null)
                    .ToList();

            // Each distinct result map name is looked up as an internal map of the same file.
            var cardsRequestResultRefs = ret.CardsRequests?.Where(cur => !string.IsNullOrEmpty(cur.ResultRef))
                .Select(cur => cur.ResultRef).Distinct();
            ret.CardsMappings = cardsRequestResultRefs?.Select(cur =>
                    {
                        var cardsMappingMap = hinfo.GetInternalMap(cur);
                        if (cardsMappingMap == null || !cardsMappingMap.Any())
                            return null;

                        // Card map values are read as [SKU, optional category]; an SKU of "Ignore"
                        // in any case sets Ignore, and entries with an empty value array are
                        // dropped.
                        var cardsMappings = cardsMappingMap.GroupBy(cur1 => cur1.Key, cur1=>
                            {
                                var cardInfo = cur1.Value;
                                if (cardInfo == null || cardInfo.Count() < 1)
                                    return null;
                                
                                var ret1 = new CardInfoLookupValue
                                {
                                    SKU = cardInfo[0],
                                    Ignore = cardInfo[0] != null && cardInfo[0].Equals("Ignore", System.StringComparison.InvariantCultureIgnoreCase)                                    
                                };

                                if(cardInfo.Count() >= 2)
                                    ret1.Category = cardInfo[1];

                                return ret1;
                            }).Where(cur1 => cur1.FirstOrDefault() != null)
                            .ToDictionary(cur1=>cur1.Key, cur1=> cur1.FirstOrDefault());

                        // A card map in which every entry was dropped yields no mapping at all.
                        if (cardsMappings == null || !cardsMappings.Any())
                            return null;

                        return new ResultMapping<CardInfoLookupValue>
                        {
                            RefID = cur,
                            ValuesMapping = cardsMappings
                        };
                    })
                    .Where(cur => cur != null)
                    .ToList();

            return ret;
        }

        /// <summary>
        /// Returns null only for a null input; entries with a null or empty value are dropped, so
        /// the result may be empty.
        /// </summary>
        private static Dictionary<string, ProductInfoLookupValue> GenerateProductInfoLookupValue(Dictionary<string, string[]> defaultProductInfoMapping)
        {
            if (defaultProductInfoMapping == null)
                return null;

            return defaultProductInfoMapping.GroupBy(cur => cur.Key,  //Just in case there was a repetition
                cur =>
                {
                    var cardInfo = cur.Value;
                    if (cardInfo == null || !cardInfo.Any())
                        return null;

                    // Element 1 is not read; category comes from element 2.
                    var ret = new ProductInfoLookupValue
                    {
                        SKU = cardInfo[0]
                    };

                    if (cardInfo.Count() >= 3)
                        ret.Category = cardInfo[2];

                    // The fourth element is kept as a card section reference only if it contains
                    // "Group-", for example ["sku", "x", "cat", "Group-2"] gives CardsRequestRef
                    // "Group-2".
                    if(cardInfo.Count() >= 4 && cardInfo[3] != null && cardInfo[3].IndexOf("Group-") != -1)
                        ret.CardsRequestRef = cardInfo[3];

                    return ret;
                })
                .Where(cur => cur.FirstOrDefault() != null)
                .ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault());
        }

        /// <summary>
        /// Runs after GenerateFromHLookupInfo and only extends a node that already has SKU requests
        /// and a PLATFORM_ID internal map in the file.
        /// </summary>
        private static void UpdateF5Data(HLookupInfo hinfo, PrivateMIBMappingNode ret)
        {
            if (ret.SKURequests == null)
                return;

            var productIdMapping = GenerateProductInfoLookupValue(hinfo.GetInternalMap("PLATFORM_ID"));
            if (productIdMapping == null)
                return;
            
            // Both added requests share ResultRef "PLATFORM_ID", so their results are decoded by
            // the single mapping built below.
            ret.SKURequests = ret.SKURequests.Union(new List<SnmpMappingRequest>
            {
                new SnmpMappingRequest  { OID = "1.3.6.1.4.1.3375.2.1.3.5.1", ResultRef = "PLATFORM_ID" },  
                new SnmpMappingRequest  { OID = "1.3.6.1.4.1.3375.2.1.3.5.2", ResultRef = "PLATFORM_ID" }
            }).ToList();

            var mapping = new ResultMapping<ProductInfoLookupValue>
            {
                ValuesMapping = productIdMapping,
                RefID = "PLATFORM_ID"
            };

            // Appended after any chassis mapping rather than replacing it.
            if (ret.SKUMappings != null)
                ret.SKUMappings.Add(mapping);
            else
                ret.SKUMappings = new List<ResultMapping<ProductInfoLookupValue>>
                {
                    mapping
                };
        }
    }
}
