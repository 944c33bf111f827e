/*
 * Turns per-vendor mapping data into SNMP work for a device and back into stored device
 * attributes. The data is loaded once into a static dictionary keyed by vendor OID, with a
 * "Default" entry. GetPrivateMIBNode resolves a device's node, GetOIDsToInvoke lists the OIDs to
 * poll for it, and CallbackValues consumes the response to set serial number, SKU and
 * PRIVATE_MIB_VAL_ attributes. A matched SKU is saved as a JSON "PrivateMibRootParams" record,
 * which later lookups read back to pick the ports or cards request. CardsTblResponse saves a cards
 * table that GetINodes turns into card nodes.
 */
using log4net;
using Newtonsoft.Json;
using static NDEngine.Discovery;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SnmpSharpNet;
using NDEngine.General.Managers;

namespace NDEngine.General.PrivateMIBMapping
{
    public static class PrivateMIBStateHelper
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Built when the class is first used; keys are vendor OIDs plus the literal "Default" read
        /// by GetDefaultNode. When it is null, node lookups return null.
        /// </summary>
        private static Dictionary<string, PrivateMIBMappingNode> compound = PrivateMIBLegacyFilesLoader.Load(GeneralUtils.GetMIBSMAPDirectoryPath(), true);
        /// <summary>
        /// Prefix of attribute names written by SetAttrVal and stripped again by
        /// ExtractAttrValName.
        /// </summary>
        public static readonly string AttrPrefixVAL = "PRIVATE_MIB_VAL_";
        /// <summary>
        /// Returns the node for the device's vendor OID. A vendor without its own node falls back
        /// to the Default node only when one of that node's SKU mappings has the device's SysOID as
        /// a key; otherwise it returns null.
        /// </summary>
        public static PrivateMIBMappingNode GetPrivateMIBNode(Device device)
        {
            if (string.IsNullOrEmpty(device?.SysOID))
            {
                return null;
            }

            if (compound == null)
            {
                return null;
            }

            string vendorOid = DiscoveryManager.GetVendorOID(device);
            if (string.IsNullOrEmpty(vendorOid))
            {
                return null;
            }

            PrivateMIBMappingNode privateMIBMapping = null;

            if (compound == null || !compound.TryGetValue(vendorOid, out privateMIBMapping))
            {
                PrivateMIBMappingNode defaultMapping = GetDefaultNode();
                if (defaultMapping != null && GetDefaultValue(defaultMapping, device.SysOID) != null)
                {
                    return defaultMapping;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return privateMIBMapping;
            }
        }

        /// <summary>
        /// Returns the Default node's entry for the device's SysOID. It returns null when there is
        /// no SysOID, no Default node or no mapping with that key.
        /// </summary>
        public static ProductInfoLookupValue GetDefaultProductInfoLookupValue(Device device)
        {
            if (string.IsNullOrEmpty(device.SysOID))
            {
                return null;
            }

            return GetDefaultValue(GetDefaultNode(), device.SysOID);
        }
        /// <summary>
        /// Takes the first SKU mapping, in order, whose ValuesMapping has sysOID as a key, so an
        /// earlier mapping wins over a later one with the same key. A null node or null SKUMappings
        /// gives null.
        /// </summary>
        private static ProductInfoLookupValue GetDefaultValue(PrivateMIBMappingNode productInfo, string sysOID)
        {
            Dictionary<string, ProductInfoLookupValue> valueMapping = productInfo?.SKUMappings?.FirstOrDefault(cur => cur.ValuesMapping.ContainsKey(sysOID))?.ValuesMapping;

            ProductInfoLookupValue ret = null;

            if (valueMapping != null && valueMapping.TryGetValue(sysOID, out ret))
            {
                return ret;
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// The stored lookup value decides the result. Without a CardsRequestRef, the first ports
        /// request flagged IsDefault is returned; otherwise, the first whose RefID equals that
        /// CardsRequestRef. The result is null when nothing matches.
        /// </summary>
        public static SnmpTableMappingRequest GetPortsRequest(PrivateMIBMappingNode productInfo, Device device)
        {
            PrivateMIBMappingNode privateMIBMapping = GetPrivateMIBNode(device);

            ProductInfoLookupValue piLookupValue = GetStoredProductInfoLookupValue(device, privateMIBMapping);

            return privateMIBMapping?.PortsRequsts?.FirstOrDefault(cur =>
            {
                if (string.IsNullOrEmpty(piLookupValue?.CardsRequestRef))
                {
                    return cur.IsDefault;
                }
                else
                {
                    return cur.RefID == piLookupValue?.CardsRequestRef;
                }
            });
        }

        /// <summary>
        /// Returns null when the dictionary was not loaded or lacks the "Default" key.
        /// </summary>
        public static PrivateMIBMappingNode GetDefaultNode()
        {
            PrivateMIBMappingNode ret = null;

            if (compound == null || !compound.TryGetValue("Default", out ret))
            {
                return null;
            }
            else
            {
                return ret;
            }
        }
        /// <summary>
        /// Looks the request's OID up in the response and returns the value's ToString(). A request
        /// without an OID, a missing key or a null value gives null.
        /// </summary>
        private static string GetRequestedtValue(SnmpMappingRequest request, Dictionary<string, object> result)
        {
            if (string.IsNullOrEmpty(request?.OID))
            {
                return null;
            }

            object retObj = null;
            if (!result.TryGetValue(request.OID, out retObj) || retObj == null)
            {
                return null;
            }

            return retObj.ToString();
        }
        /// <summary>
        /// Includes the serial-number OID only while the device has no non-blank serial, and the
        /// SKU OIDs unless bAvoidSKUrequests is set. Empty OIDs and 1.3.6.1.2.1.1.2 are left out.
        /// Distinct keeps first order: serial A, SKU B and A, and attribute C give A, B, C.
        /// </summary>
        public static IEnumerable<string> GetOIDsToInvoke(Device device, PrivateMIBMappingNode privateMIBMappingNode, bool bAvoidSKUrequests)
        {
            List<string> oids = new List<string>();

            if (!string.IsNullOrEmpty(privateMIBMappingNode?.SerialNumberRequest?.OID))
            {
                if (string.IsNullOrEmpty(device?.SerialNumber?.Trim()))
                {
                    oids.Add(privateMIBMappingNode?.SerialNumberRequest?.OID);
                }
            }

            if (!bAvoidSKUrequests)
            {
                if (privateMIBMappingNode?.SKURequests != null)
                {
                    oids.AddRange(
                        privateMIBMappingNode?.SKURequests?.Where(cur => !string.IsNullOrEmpty(cur.OID) && cur.OID != "1.3.6.1.2.1.1.2")?.Select(cur => cur.OID));
                }
            }

            if (privateMIBMappingNode?.AttrValRequests != null)
            {               
                oids.AddRange(
                    privateMIBMappingNode?.AttrValRequests?.Where(cur => !string.IsNullOrEmpty(cur.OID) && cur.OID != "1.3.6.1.2.1.1.2")?.Select(cur => cur.OID));
            }

            return oids.Distinct();
        }

        /// <summary>
        /// Reverses SetAttrVal's prefix: "PRIVATE_MIB_VAL_Temp" gives "Temp". The bare prefix, any
        /// other name, or null gives null.
        /// </summary>
        public static string ExtractAttrValName(string attrName)
        {
            if (attrName != null && attrName.IndexOf(AttrPrefixVAL) == 0 && attrName.Length > AttrPrefixVAL.Length)
            {
                return attrName.Substring(AttrPrefixVAL.Length);
            }

            return null;
        }

        /// <summary>
        /// On Success or PartialResult, records the responding credential, sets the serial, tries
        /// SKU requests until one value maps, falls back to the Default node keyed by SysOID, then
        /// saves every attribute value. Failures are only logged. An exception in the body is
        /// logged, and OnRequestCompleted still runs.
        /// </summary>
        public static void CallbackValues(PrivateMIBMappingNode privateMIBMapping, AsyncResult asyncResult, Dictionary<string, object> result, BaseRequest request, bool dummyResponse = false)
        {
            Device device = request?.DiscoveryNode as Device;
            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success || asyncResult.Result == AsyncResult.ResultValue.PartialResult)
                {
                    _log.Info(
                        $"{device.IP}: SNMP ResultValue = {asyncResult.Result}. <rows = {asyncResult.Result}> <value count = {result.Count}> <tables: {String.Join(", ", result.Keys.ToArray())}>");
                    device.SnmpCredentialsData.SetRespondingCredential();

                    if (privateMIBMapping.SerialNumberRequest != null)
                    {
                        string serialNumber = GetRequestedtValue(privateMIBMapping.SerialNumberRequest, result);
                        if (!string.IsNullOrEmpty(serialNumber))
                        {
                            DiscoveryManager.TrySetSerial(device, serialNumber);

                            device.StoreFromData();
                        }
                    }

                    bool bFalagResult = false;
                    if (privateMIBMapping.SKURequests != null)
                    {
                        foreach (SnmpMappingRequest cur in privateMIBMapping.SKURequests)
                        {
                            string val = GetRequestedtValue(cur, result);

                            // An attribute-value request saves its raw value even when it did not
                            // match. The loop stops at the first match, so later SKU requests are
                            // neither mapped nor saved.
                            bFalagResult = HandleSKUMappimgRequest(privateMIBMapping, device, cur, val);
                            if (cur is SnmpAttrValueRequest attrValRequest)
                            {
                                SetAttrVal(device, attrValRequest, val);
                            }

                            if (bFalagResult)
                            {
                                break;
                            }
                        }
                    }
                    // With no match, SysOID is tried as the value against the Default node. The
                    // null request makes HandleSKUMappimgRequest use that node's first SKU mapping
                    // and record IsDefault = true.
                    if (!bFalagResult)
                    {
                        PrivateMIBMappingNode defaultMapping = GetDefaultNode();
                        if ((defaultMapping != null && !string.IsNullOrEmpty(device.SysOID)
                            ? GetDefaultValue(defaultMapping, device.SysOID) : null) != null)
                        {
                            _log?.Info(string.Format("Fallback for {0} setting private info", device.IP));
                            HandleSKUMappimgRequest(defaultMapping, device, null, device.SysOID);
                            bFalagResult = true;
                        }
                    }

                    // Runs regardless of the SKU outcome; an OID absent from the response passes a
                    // null value.
                    if (privateMIBMapping.AttrValRequests != null)
                    {
                        foreach (SnmpAttrValueRequest cur in privateMIBMapping.AttrValRequests)
                        {
                            string val = GetRequestedtValue(cur, result);
                            SetAttrVal(device, cur, val);
                        }
                    }
                }
                else
                {
                    _log.Error($"{device.IP}:  SNMP Value response Failed. <Result = {asyncResult.Result}> <Description = {asyncResult.Description}>");
                }
            }
            catch (Exception ex)
            {
                _log.Error($"{device.IP}: Exception while trying to save SNMP Value. <Exception = {ex}>");
            }

            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, dummyResponse, null);
        }

        /// <summary>
        /// Writes under PRIVATE_MIB_VAL_ plus AttrName; a device with Id 0 gets nothing written.
        /// </summary>
        private static void SetAttrVal(Device device, SnmpAttrValueRequest item, string val)
        {
            if (device.Id != 0)
            {
                Discovery.DbDal?.SaveDeviceAttributeToDb(device.Id, device.IP?.ToString(), AttrPrefixVAL + item.AttrName, val, device.RunId);
            }
        }

        public static ProductInfoLookupValue GetStoredProductInfoLookupValue(Device device)
        {
            PrivateMIBMappingNode privateMIBMapping = GetPrivateMIBNode(device);

            return GetStoredProductInfoLookupValue(device, privateMIBMapping);
        }

        /// <summary>
        /// Overwrites the caller's privateMIBMapping with the node resolved for the device. It then
        /// picks a cards request the way GetPortsRequest picks a ports request.
        /// </summary>
        public static SnmpMappinCardsRequest GetSnmpMappinCardsRequest(Device device, ref PrivateMIBMappingNode privateMIBMapping)
        {            
            privateMIBMapping = GetPrivateMIBNode(device);

            ProductInfoLookupValue piLookupValue = GetStoredProductInfoLookupValue(device, privateMIBMapping);

            return privateMIBMapping?.CardsRequests?.FirstOrDefault(cur =>
            {
                if (string.IsNullOrEmpty(piLookupValue?.CardsRequestRef))
                {
                    return cur.IsDefault;
                }
                else
                {
                    return cur.RefID == piLookupValue?.CardsRequestRef;
                }
            });
        }

        /// <summary>
        /// Replays the "PrivateMibRootParams" record. For a normal record, it takes the SKU request
        /// whose OID equals SnmpKey, then the mapping whose RefID equals that request's ResultRef,
        /// and looks up MapVal. Example: {SnmpKey "X", MapVal "7"} leads to request X with
        /// ResultRef R, then mapping R, then entry "7". A Default record uses the Default node's
        /// first SKU request and first mapping. Any missing piece gives null.
        /// </summary>
        private static ProductInfoLookupValue GetStoredProductInfoLookupValue(Device device, PrivateMIBMappingNode privateMIBMapping)
        {
            if (privateMIBMapping != null)
            {
                AlternativeInfo alternativeInfo = GetAternativeInfo(device, "PrivateMibRootParams");
                if (alternativeInfo != null)
                {
                    if (alternativeInfo.IsDefault)
                    {
                        privateMIBMapping = GetDefaultNode();
                        if (privateMIBMapping == null)
                        {
                            return null;
                        }
                    }

                    if (alternativeInfo?.MapVal != null)
                    {
                        SnmpMappingRequest request = privateMIBMapping?.SKURequests?.FirstOrDefault(cur =>
                        {
                            return alternativeInfo.IsDefault || cur.OID == alternativeInfo.SnmpKey;
                        });
                        if (request != null)
                        {
                            ResultMapping<ProductInfoLookupValue> siMapping = privateMIBMapping.SKUMappings?.FirstOrDefault(cur =>
                            {
                                return alternativeInfo.IsDefault || cur.RefID == request.ResultRef;
                            });

                            ProductInfoLookupValue ret = null;

                            if (siMapping?.ValuesMapping != null && siMapping.ValuesMapping.TryGetValue(alternativeInfo.MapVal, out ret))
                            {
                                return ret;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Maps one value through the mapping named by the request's ResultRef, or through the
        /// first mapping when item is null. On a hit, it applies the SKU, stores {SnmpKey = request
        /// OID, MapVal = value, IsDefault = item == null} for GetStoredProductInfoLookupValue, and
        /// returns true. An empty value or a missing entry gives false.
        /// </summary>
        public static bool HandleSKUMappimgRequest(PrivateMIBMappingNode privateMIBMapping, Device device, SnmpMappingRequest item, string val)
        {
            bool bFalagResult = false;

            if (!string.IsNullOrEmpty(val))
            {
                ResultMapping<ProductInfoLookupValue> siMapping = privateMIBMapping.SKUMappings?.FirstOrDefault(cur =>
                {
                    return item == null || cur.RefID == item.ResultRef;
                });

                ProductInfoLookupValue ret = null;

                if (siMapping?.ValuesMapping != null && siMapping.ValuesMapping.TryGetValue(val, out ret))
                {
                    // The matched value, not an OID, is passed as HandleSKU's oid and becomes
                    // SnmpKey of any AlternativeSKUInfo record.
                    HandleSKU(device, val, ret.SKU);
                    SetAlternativeData(device, "PrivateMibRootParams", item?.OID, val, item == null);

                    bFalagResult = true;
                }
            }

            return bFalagResult;
        }
        private static void HandleSerialNumber(Device device, string serialNumber)
        {
            DiscoveryManager.TrySetSerial(device, serialNumber);
        }
        /// <summary>
        /// The first SKU wins: an empty device SKU is set and saved as "SKU". A different later SKU
        /// is only kept as an "AlternativeSKUInfo" record, and an equal one changes nothing.
        /// </summary>
        private static void HandleSKU(Device device, string oid, string sku)
        {
            if (string.IsNullOrEmpty(device.SKU))
            {
                device.SKU = sku;

                if (device.Id != 0)
                {
                    Discovery.DbDal?.SaveDeviceAttributeToDb(device.Id, device.IP?.ToString(), "SKU", sku, device.RunId);
                }
            }
            else if (device.SKU != sku)
            {
                string attrName = "AlternativeSKUInfo";

                SetAlternativeData(device, attrName, oid, sku, false);
            }
        }

        /// <summary>
        /// Stores JSON such as {"SnmpKey":"X","MapVal":"7","IsDefault":false}; this is skipped for
        /// a device with Id 0.
        /// </summary>
        private static void SetAlternativeData(Device device, string attrName, string oid, string sku, bool isDefault)
        {
            if (device.Id != 0)
            {
                Discovery.DbDal?.SaveDeviceAttributeToDb(
                    device.Id,
                    device.IP?.ToString(),
                    attrName,
                    JsonConvert.SerializeObject(new AlternativeInfo() { SnmpKey = oid, MapVal = sku, IsDefault = isDefault }),
                    device.RunId);
                }
        }
        /// <summary>
        /// Returns null for a device with Id 0, when no data layer is set, or when the attribute is
        /// empty; otherwise it deserializes the record.
        /// </summary>
        private static AlternativeInfo GetAternativeInfo(Device device, string attrName)
        {
            string val = device.Id != 0 ? Discovery.DbDal?.GetAttrVal(device.Id, attrName, -1) : null;
            if (string.IsNullOrEmpty(val))
            {
                return null;
            }
            else
            {
                return JsonConvert.DeserializeObject<AlternativeInfo>(val);
            }
        }

        /// <summary>
        /// Returns the MapVal of the stored record, e.g. the SKU kept in "AlternativeSKUInfo".
        /// </summary>
        public static string GetAlternativeData(Device device, string attrName)
        {
            return GetAternativeInfo(device, attrName)?.MapVal;
        }
        /// <summary>
        /// JSON shape of the "PrivateMibRootParams" and "AlternativeSKUInfo" records; IsDefault
        /// marks a match made with a null request.
        /// </summary>
        private class AlternativeInfo
        {
            public string SnmpKey { get; set; }
            public string MapVal { get; set; }
            public bool IsDefault { get; set; }
        }

        /// <summary>
        /// Copies only the configured columns into a new table and saves it as JSON under
        /// "PrivateMibCardsResponse", together with the request's OID and ResultRef, for GetINodes.
        /// As in CallbackValues, failures are logged and OnRequestCompleted runs afterwards.
        /// </summary>
        public static void CardsTblResponse(SnmpMappinCardsRequest cardRequest, AsyncResult asyncResult, DataTable result, BaseRequest request, bool dummyResponse = false)
        {
            Device device = request?.DiscoveryNode as Device;
            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success || asyncResult.Result == AsyncResult.ResultValue.PartialResult)
                {
                    device.SnmpCredentialsData.SetRespondingCredential();

                    DataTable customers = new DataTable();

                    // Output columns keep the order SKU, Position, Description, SN, and a null
                    // index drops its column. For example, SKU index 2 and Description index 5
                    // give columns SKU and Description.
                    List<Tuple<int?, string>> colNames = new List<Tuple<int?, string>>();
                    colNames.Add(new Tuple<int?,string>(cardRequest.SKUTypeSnmpTblIndex, "SKU"));
                    colNames.Add(new Tuple<int?, string>(cardRequest.PositionSnmpTblIndex, "Position"));
                    colNames.Add(new Tuple<int?, string>(cardRequest.DescriptionSnmpTblIndex, "Description"));
                    colNames.Add(new Tuple<int?, string>(cardRequest.SNSnmpTblIndex, "SN"));

                    colNames = colNames.Where(cur => cur.Item1 != null).ToList();

                    foreach (Tuple<int?, string> col in colNames)
                    {
                        customers.Columns.Add(col.Item2); // Column name
                    }

                    foreach (DataRow cur in result.Rows)
                    {
                        DataRow row = customers.NewRow();
                        foreach (Tuple<int?, string> col in colNames)
                        {
                            // Source columns are named by the index as text, so index 2 reads
                            // column "2". A missing column throws, and the catch below logs it.
                            row[col.Item2] = cur[col.Item1.ToString()];
                        }

                        customers.Rows.Add(row);
                    }
                    CardInfoResult storedData = new CardInfoResult() { OID = cardRequest.OID, ResultRef = cardRequest.ResultRef, Result = customers };
                    if (device.Id != 0)
                    {
                        Discovery.DbDal?.SaveDeviceAttributeToDb(
                            device.Id,
                            device.IP?.ToString(),
                            "PrivateMibCardsResponse",
                            JsonConvert.SerializeObject(storedData),
                            device.RunId);
                    }
                }
                else
                {
                    _log.Error($"{device.IP}:  SNMP Value response Failed. <Result = {asyncResult.Result}> <Description = {asyncResult.Description}>");
                }
            }
            catch (Exception ex)
            {
                _log.Error($"{device.IP}: Exception while trying to save SNMP Value. <Exception = {ex}>");
            }

            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, dummyResponse, null);
        }

        /// <summary>
        /// Saved cards response; its ResultRef later selects the cards mapping in GetINodes.
        /// </summary>
        public class CardInfoResult
        {
            public string OID { get; set; }
            public string ResultRef { get; set; }
            public DataTable Result { get; set; }
        }
        /// <summary>
        /// Rebuilds card nodes from the saved table. The node is resolved now, and its
        /// CardsMappings entry whose RefID equals the stored ResultRef supplies the lookup. Without
        /// a table, a matching mapping or an SKU column, the list is empty.
        /// </summary>
        public static List<INode> GetINodes(Device device)
        {
            string result = Discovery.DbDal?.GetAttrVal(device.Id, "PrivateMibCardsResponse", -1);
            CardInfoResult storedData = !string.IsNullOrEmpty(result) ? JsonConvert.DeserializeObject<CardInfoResult>(result) : null;

            List<INode> Inodes = new List<INode>();
            if (storedData?.Result != null)
            {
                PrivateMIBMappingNode dn = GetPrivateMIBNode(device);
                ResultMapping<CardInfoLookupValue> cIdMapping = dn?.CardsMappings?.FirstOrDefault(cur =>
                {
                    return !string.IsNullOrEmpty(storedData.ResultRef) && cur.RefID == storedData.ResultRef;
                });

                if (cIdMapping?.ValuesMapping != null)
                {
                    HashSet<string> gottenCols = new HashSet<string>();
                    foreach (DataColumn col in storedData.Result.Columns)
                    {
                        gottenCols.Add(col.ColumnName);
                    }

                    if (gottenCols.Contains("SKU"))
                    {
                        foreach (DataRow row in storedData.Result.Rows)
                        {
                            string SKUType = row["SKU"]?.ToString();
                            CardInfoLookupValue cBoardValue = null;
                            // Rows with an empty, unmapped or Ignore-flagged SKU add nothing.
                            // Example: row SKU "17", Position "3", with mapping "17" → {SKU "C1",
                            // Category "Line"}, gives node C1/Line at position 3.
                            if (!string.IsNullOrEmpty(SKUType) && cIdMapping.ValuesMapping.TryGetValue(SKUType, out cBoardValue) && !cBoardValue.Ignore)
                            {
                                // Stays 0 when the column is absent, empty or not an integer,
                                // since TryParse writes 0 on failure.
                                Int32 cardPosition = 0;
                                if (gottenCols.Contains("Position"))
                                {
                                    String position = row["Position"]?.ToString();
                                    if (!String.IsNullOrEmpty(position))
                                    {
                                        Int32.TryParse(position, out cardPosition);
                                    }
                                }

                                string description = null;
                                if (gottenCols.Contains("Description"))
                                {
                                    description = row["Description"]?.ToString();
                                }

                                string sn = null;
                                if (gottenCols.Contains("SN"))
                                {
                                    sn = row["SN"]?.ToString();
                                }

                                Inodes.Add(new PrivateMIBINode(
                                    cBoardValue.SKU, cBoardValue.Category, description, sn, cardPosition));
                            }
                        }
                    }
                }
            }

            return Inodes;
        }
    }
}
