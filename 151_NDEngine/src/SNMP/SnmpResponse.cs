/*
 * Static callbacks that finish SNMP requests for discovery nodes. Most record the node's
 * completion state from the AsyncResult, process the returned values or tables on success, and
 * then report to DiscoveryManager.Inst.OnRequestCompleted after their try block, so exceptions
 * still complete the request. Successful responses update Device properties, persist tables or
 * attributes through Discovery.DbDal (mostly as JSON), mark the responding credential, and feed
 * neighbour addresses from CDP, route and ARP tables into StartSeedDeviceDiscovery. The
 * serial-number and address callbacks instead drop a device that duplicates an existing one and
 * return early after raising the request's completion event. In callbacks that consult
 * dummyResponse, a dummy reply skips the steps that read or save fresh data.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting;
using log4net;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Utils;
using Newtonsoft.Json;

namespace NDEngine.SNMP
{
    public class SnmpResponse
    {
        #region Members

        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly object _serialNumberLock = new object();
        #endregion


        #region Static methods

        /// <summary>
        /// Generic table callback that hands successful or partial results to the node itself when
        /// it is an SNMPSupportingDiscoveryNode; for any other node type the null-conditional makes
        /// success a no-op. Failures go to the node's HandleFailedSNMPResult, and completion is
        /// reported after the try block even if the node's handling throws.
        /// </summary>
        public static void TblResponse(Dictionary<string, SnmpTblCommandsParams> commandsDictionary, AsyncResult asyncResult,
                                       Dictionary<SnmpTblCommandsParams, DataTable> result,
                                       BaseRequest request)
        {
            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success ||
                    asyncResult.Result == AsyncResult.ResultValue.PartialResult)
                {
                    // Let the node decide what to do
                    (request.DiscoveryNode as SNMPSupportingDiscoveryNode)?.HandleSNMPResult(commandsDictionary, asyncResult, result);
                }
                else
                {
                    _log.ErrorFormat("{0}: CSA SNMP response Failed. <Result = {1}> <Description = {2}>", request?.DiscoveryNode.KeyForLog, asyncResult.Result, asyncResult.Description);
                    request.DiscoveryNode?.HandleFailedSNMPResult(asyncResult);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while trying to save CSA SNMP table. <Exception = {1}>", request?.DiscoveryNode.KeyForLog, ex);
            }
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult);
        }


        /// <summary>
        /// Collects the tables named in commandsDictionary into a map from table OID to JSON and
        /// saves them with one SaveLLDPData call. Only tables present in result, non-null and with
        /// at least one row are kept, so a response whose tables are all empty saves an empty map.
        /// When Discovery.DbDal is null the save is skipped.
        /// </summary>
        static public void LLDPResponse(Dictionary<string, SnmpTblCommandsParams> commandsDictionary, AsyncResult asyncResult, 
            Dictionary<SnmpTblCommandsParams, DataTable> result, BaseRequest request)
        {
            var device = request?.DiscoveryNode as Device;

            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success || asyncResult.Result == AsyncResult.ResultValue.PartialResult)
                {
                    _log.InfoFormat("{0}: CSA SNMP ResultValue = {1}. <rows = {1}> <table count = {2}> <tables: {3}>", device.IP, asyncResult.Result, result.Count,
                        String.Join(", ", result.Keys.Select(cur => cur.TblOid).ToArray()));
                    device.SnmpCredentialsData.SetRespondingCredential();

                    Dictionary<string, string> lldpData = new Dictionary<string, string>();

                    foreach (var commandEntry in commandsDictionary)
                    {
                        var requestParams = commandEntry.Value;
                        DataTable dataTable = null;
                        // The lookup uses the parameter objects from commandsDictionary as keys,
                        // so result must be keyed by those same (or equal) SnmpTblCommandsParams.
                        if (result.TryGetValue(requestParams, out dataTable))
                        {
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                string dbValue = JsonConvert.SerializeObject(dataTable);
                                lldpData[requestParams.TblOid] = dbValue;
                            }
                        }
                    }

                    Discovery.DbDal?.SaveLLDPData(device.Id, lldpData, device.RunId);
                }
                else
                {
                    _log.ErrorFormat("{0}: CSA SNMP response Failed. <Result = {1}> <Description = {2}>", device.IP, asyncResult.Result, asyncResult.Description);
                    request.DiscoveryNode?.HandleFailedSNMPResult(asyncResult);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while trying to save CSA SNMP table. <Exception = {1}>", device.IP, ex);
            }
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult);
        }

        /// <summary>
        /// Handles the basic-information get. A dummy response skips the log line, the
        /// completion-state update, the device update and the credential marking, but still runs
        /// the hop-count, profile and ping-disabled steps. Success and failure both remove the IP
        /// from the waiting set, and OnRequestCompleted receives the dummyResponse flag.
        /// </summary>
        static public void GenericCallback(AsyncResult asyncResult, Dictionary<string, object> result, BaseRequest request, bool dummyResponse = false)
        {
            var device = request?.DiscoveryNode as Device;

            try
            {
                // Evaluates to false instead of throwing when the manager or its configuration is
                // null.
                var isDisablePing = DiscoveryManager.Inst?.DiscoveryConfig != null && DiscoveryManager.Inst.DiscoveryConfig.DisablePing;

                string ip = device.IP.ToString();
                if (!dummyResponse)
                {
                    _log.InfoFormat("{0}: SNMP response - <Result: {1}> <Description: {2}, Result   Count {3}>",
                                    ip, asyncResult.Result, asyncResult.Description, result != null ? result.Count : 0);
                    request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                }

                if (asyncResult.Result == AsyncResult.ResultValue.Success ||
                    asyncResult.Result == AsyncResult.ResultValue.PartialResult)
                {
                    DiscoveryManager.Inst?.ProgessEvent?.Invoke(string.Format("{0}: Getting Basic Information completed", device.IP));
                    DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke("Getting Basic SNMP Information completed.",
                                                                      device.KeyForLog,
                                                                      DiscoveryManager.DiscoveryProgressMessageType.Info,
                                                                      DiscoveryManager.DiscoveryProgressAreaType.IPArea,
                                                                      DiscoveryManager.DiscoveryProgressProtocolType.SNMP);
                    DiscoveryManager.Inst.RemoveFromWaiting(device.IP.ToString());
                    if (!dummyResponse)
                    {
                        UpdateDeviceFromGenericSnmpResponse(request, result);
                        device.SnmpCredentialsData.SetRespondingCredential();
                    }

                    // Routers other than the current seed consume one hop; the CDP, route and ARP
                    // callbacks pass device.HopCount to StartSeedDeviceDiscovery, so neighbours
                    // found through a router reached with 3 are seeded with 2.
                    if (!DiscoveryManager.Inst.IsCurrentSeed(ip))
                    {
                        if (device.IsRouter())
                        {
                            device.HopCount--;
                        }
                    }

                    // In the Shallow profile the device is persisted right after its basic
                    // information.
                    if (DiscoveryManager.Inst.DiscoveryConfig.Profile == Profiles.Shallow)
                    {
                        SaveDeviceWithBasicInfo(request);
                    }
                    // With ping disabled, this call both adds the device to the list and clears
                    // its waiting entry.
                    if(isDisablePing)
                    {
                        DiscoveryManager.Inst.AddToListAndRemoveFromWaiting(device);
                    }
                }
                else
                {
                    // A space is prefixed only when a description exists, so the message either
                    // ends at the period or continues with the reason.
                    string reasonDescription = !string.IsNullOrEmpty(asyncResult.Description) ? " " + asyncResult.Description : string.Empty;
                    DiscoveryManager.Inst?.ProgessEvent?.Invoke(string.Format("{0}: Getting Basic SNMP Information failed for '{1}'.{2}",
                                                                  device.IP, request?.TextForLog(), reasonDescription));
                    DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke("Getting Basic SNMP Information failed for '" + request?.TextForLog() + "'." + reasonDescription,
                                                                      device.KeyForLog,
                                                                      DiscoveryManager.DiscoveryProgressMessageType.Error,
                                                                      DiscoveryManager.DiscoveryProgressAreaType.IPArea,
                                                                      DiscoveryManager.DiscoveryProgressProtocolType.SNMP);
                    DiscoveryManager.Inst.RemoveFromWaiting(device.IP.ToString());
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while processing Generic SNMP response. <Exception = {1}>", device.IP, ex);
            }
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, dummyResponse);
        }


        /// <summary>
        /// Copies the mapped basic attributes, then derives the vendor from the sysOid entry and,
        /// only when a positive vendor number was parsed, tries to extract a software version.
        /// Called only for non-dummy successes; result must be non-null because UpdateDevice reads
        /// it directly.
        /// </summary>
        private static void UpdateDeviceFromGenericSnmpResponse(BaseRequest request, Dictionary<string, object> result)
        {
            var device = request?.DiscoveryNode as Device;

            UpdateDevice(device, result, BaseInfoState.STATE_OIDS);

            object sysOid;
            result.TryGetValue("1.3.6.1.2.1.1.2", out sysOid);
            if (sysOid != null)
            {
                long? vendorNumber = null;
                UpdateVendorName(device, sysOid.ToString(), ref vendorNumber);
                if (vendorNumber.HasValue)
                {
                    UpdateSWVersionFromGenericSnmpResponse(request, result, vendorNumber.Value);
                }
            }
        }


        /// <summary>
        /// A description key that is present but null ends early; an absent key leaves sysDescr
        /// null, so the null-conditional calls yield null and nothing is written. Only two vendor
        /// numbers have parsers; any other number, or a parser returning null or empty, leaves
        /// SoftwareVersion unchanged.
        /// </summary>
        private static void UpdateSWVersionFromGenericSnmpResponse(BaseRequest request, Dictionary<string, object> result, long vendorNumber)
        {
            var device = request?.DiscoveryNode as Device;

            object sysDescr = null;
            if (result.TryGetValue("1.3.6.1.2.1.1.1", out sysDescr))
            {
                if (sysDescr == null)
                {
                    return;
                }
            }

            string swVersion = null;
            if (vendorNumber == 9) // Cisco
            {
                swVersion = sysDescr?.ToString().GetSWVersionForCisco();
            }
            else if (vendorNumber == 2636) // Juniper
            {
                swVersion = sysDescr?.ToString().GetSWVersionForJuniper();
            }
            if (!string.IsNullOrEmpty(swVersion))
            {
                device.SoftwareVersion = swVersion;
            }
        }


        /// <summary>
        /// Takes the seventh dot-separated component of sysOid as the vendor number:
        /// "1.3.6.1.4.1.1234.5" splits into 1, 3, 6, 1, 4, 1, 1234, 5 and yields 1234, and
        /// RemoveEmptyEntries keeps a leading dot from shifting the index. The number is returned
        /// through retVendorNumber before the name lookup, so it survives if the lookup throws; a
        /// non-numeric component throws in long.Parse, is logged, and leaves it null. Zero or
        /// negative numbers are ignored.
        /// </summary>
        private static void UpdateVendorName(Device dev, string sysOid, ref long? retVendorNumber)
        {
            try
            {
                if (string.IsNullOrEmpty(sysOid))
                {
                    return;
                }

                var splits = sysOid.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (splits.Length < 7)
                {
                    _log.ErrorFormat("SysOid split length is less then 7 - can't get vendor number. <SysOid = {0}>", sysOid);
                    return;
                }

                long vendorNumber = long.Parse(splits[6]);
                if (vendorNumber > 0)
                {
                    retVendorNumber = vendorNumber;
                    var vendorName = Discovery.NddbDal.GetVendorName(vendorNumber);
                    if (!string.IsNullOrEmpty(vendorName))
                    {
                        dev.Vendor = vendorName;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception extracting vendor number from SysOid <SysOid = {0}> <Exception = {1}>", sysOid, ex);
            }
        }


        /// <summary>
        /// Extracts serial number and SKU from columns "11" and "13", preferring the first chassis
        /// or controller row and otherwise taking the first row. dummyResponse is accepted but not
        /// read. Unless a duplicate serial is found, the device is saved with basic info and
        /// completion is reported on every path, including failure and exceptions.
        /// </summary>
        static public void SerialNumCallback(AsyncResult asyncResult, DataTable result, BaseRequest request,
                                             bool dummyResponse = false)
        {
            var device = request?.DiscoveryNode as Device;
            _log.InfoFormat("{0}: SNMP response - <Result: {1}> <Description: {2}>", device.IP, asyncResult.Result, asyncResult.Description);
            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success)
                {
                    device.SnmpCredentialsData.SetRespondingCredential();
                    string serialNumber = null;
                    string sku = null;
                    bool found = false;

                    // Cells are read with "as string", so a non-string cell such as DBNull becomes
                    // null rather than throwing.
                    foreach (DataRow row in result.Rows)
                    {
                        _log.Info("V1 = " + (row["11"] as string) + " V2 = " + (row["13"] as string));
                        if (IsChassisRow(row) || IsController(row))
                        {
                            serialNumber = row["11"] as string;
                            sku = row["13"] as string;
                            found = true;
                            break;
                        }
                    }

                    // The fallback loop takes only the first row; an empty table leaves both
                    // values null.
                    if (!found)
                    {
                        foreach (DataRow row in result.Rows)
                        {
                            _log.Info("Second attempt V1 = " + (row["11"] as string) + " V2 = " + (row["13"] as string));
                            serialNumber = row["11"] as string;
                            sku = row["13"] as string;
                            break;
                        }
                    }

                    // Assigned even when null, replacing any earlier SKU.
                    device.SKU = sku;

                    if (!string.IsNullOrEmpty(serialNumber))
                    {
                        // False means another device already holds this serial: this one is
                        // dropped from the list and, when it has a database Id (non-zero), from
                        // the database. Returning after RaiseRequestCompleteEvent(true) skips both
                        // the save and OnRequestCompleted below.
                        if (!DiscoveryManager.TrySetSerial(device, serialNumber))
                        {
                            _log.InfoFormat("{0}: A device with the same serial number already exists - deleting current device. <SerialNumber = {1}>", device.IP, serialNumber);
                            DeviceList.Inst.Remove(device);
                            if (device.Id != 0)
                            {
                                Discovery.DbDal.DeleteDeviceByNodeId(device.Id);
                            }
                            request.RaiseRequestCompleteEvent(true);
                            return;
                        }
                    }
                    else
                    {
                        _log.WarnFormat("{0}: Could not find device serial number. <DeviceName = {1}>", device.IP, device.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while processing serial number response. <IP = {0}> <Exception = {1}>", device.IP, ex);
            }
            // Also runs after a failed response or an exception, so basic information gathered
            // earlier is still persisted.
            SaveDeviceWithBasicInfo(request);
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, false);
        }


        /// <summary>
        /// Saves or updates the device first, then writes its descriptive properties as name/value
        /// attributes keyed by device.Id, so that order matters. Non-device nodes are ignored. Null
        /// property values are passed through as they are; MACAddress is added only when non-empty.
        /// </summary>
        public static void SaveDeviceWithBasicInfo(BaseRequest request)
        {
            var device = request?.DiscoveryNode as Device;

            if (device == null)
            {
                return;
            }

            DiscoveryManager.SaveOrUpdateDevice(device);

            var attrList = new Dictionary<string, string>
                                {
                                    {"Description", device.Description},
                                    {"Name", device.Name},
                                    {"Location", device.Location},
                                    {"SysOID", device.SysOID},
                                    {"SysServices", device.SysServices},
                                    {"Vendor", device.Vendor},
                                    {"SerialNumber", device.SerialNumber},
                                    {"SKU", device.SKU},
                                    {"SoftwareVersion", device.SoftwareVersion}
                                };
            var macAddress = device.MACAddress;
            if (!string.IsNullOrEmpty(macAddress))
            { 
                attrList["MACAddress"] = macAddress;
            }

            // Uses the manager's CurrentRunId, whereas the expansion-table saves use device.RunId.
            Discovery.DbDal.SaveDeviceAttributesToDb(device.Id, device.IP.ToString(), attrList, DiscoveryManager.Inst.CurrentRunId);
        }

        /// <summary>
        /// A row counts as chassis when column "5" is the string "3" or column "2" contains
        /// "chassis" in any case; non-string cells read as null and fail both tests.
        /// </summary>
        private static bool IsChassisRow(DataRow row)
        {
            var row_2 = row["2"] as string;
            var row_5 = row["5"] as string;

            if (row_5 != null &&
                row_5 == "3")
            {
                return true;
            }

            if (row_2 != null && row_2.IndexOf("chassis", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches column "2" containing "controller" in any case; used alongside IsChassisRow to
        /// choose the preferred serial-number row.
        /// </summary>
        private static bool IsController(DataRow row)
        {
            var row_2 = row["2"] as string;

            if (row_2 != null && row_2.IndexOf("controller", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For each row with an address in column "4", starts discovery of that address unless this
        /// device is a leaf and queues its CDP details through SetDelayedInfo. Rows without an
        /// address are removed before the table is saved, and only non-dummy responses save and
        /// mark the credential. Failures are only logged, with no HandleFailedSNMPResult call.
        /// </summary>
        public static void CdpTblResponse(AsyncResult asyncResult, DataTable result, BaseRequest request, bool dummyResponse = false)
        {
            var device = request?.DiscoveryNode as Device;

            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success)
                {
                    _log.InfoFormat("{0}: SNMP response Success. <Rows = {1}> {2}", device.IP, result.Rows.Count, dummyResponse ? "<dummyResponse>" : "");
                    var notDiscoverdRow = new List<DataRow>();
                    foreach (DataRow row in result.Rows)
                    {
                        var ipAddress = row["4"] as string;
                        if (!string.IsNullOrEmpty(ipAddress))
                        {
                            // The cell holds a hex-encoded address that IpUtils.HexIpToIp converts
                            // before use.
                            var ip = IpUtils.HexIpToIp(ipAddress);
                            _log.DebugFormat("{0}: trying to expand (via CDP) to <{1}>", device.IP, ip);
                            if (!device.IsDiscoveryLeaf)
                            {
                                DiscoveryManager.Inst.StartSeedDeviceDiscovery(ip, device.HopCount, null);
                            }
                            // Once the assignments succeed the dictionary has all three keys, even
                            // with null values; if one throws, the keys set before it are still
                            // queued.
                            var discoveredDeviceData = new Dictionary<string, string>();
                            try
                            {
                                discoveredDeviceData["CDVERSION"] = row["5"] as string;
                                discoveredDeviceData["CDPDeviceId"] = row["6"] as string;
                                discoveredDeviceData["CDPPlatform"] = row["8"] as string;
                            }
                            catch (Exception ex) 
                            {
                                _log.Info(ex.ToString());
                            }
                            if (discoveredDeviceData.Any()) {
                                DiscoveryManager.Inst?.SetDelayedInfo(ip, discoveredDeviceData);
                            }
                        } else 
                        {
                            notDiscoverdRow.Add(row);
                        }
                    }

                    // Deletion waits until after the foreach so the Rows collection is not changed
                    // while being enumerated; AcceptChanges then commits the deletions so the
                    // saved table excludes those rows.
                    if(notDiscoverdRow.Any()) {
                        foreach (var r in notDiscoverdRow) {
                            r.Delete();
                        }
                        result.AcceptChanges();
                    }

                    if (!dummyResponse)
                    {
                        Discovery.DbDal.SaveExpansionTable(device.Id, "CDP", result, device.RunId);
                        device.SnmpCredentialsData.SetRespondingCredential();
                    }
                }
                else
                {
                    _log.ErrorFormat("{0}: SNMP response Failed. <Result = {1}> <Desciption = {2}>", device.IP, asyncResult.Result, asyncResult.Description);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while processing CDP response <IP = {0}> <Exception = {1}>", device.IP, ex);
            }
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult);
        }


        /// <summary>
        /// Expands through indirect routes: column "7" is read as the next-hop address and column
        /// "8" as the route type, and each distinct next hop of an Indirect entry is seeded once.
        /// Leaf devices and empty tables skip both expansion and the save. A non-string or
        /// non-numeric cell throws; the catch then rewrites asyncResult to Fail with a description
        /// and updates the node state, and OnRequestCompleted receives that modified result.
        /// </summary>
        public static void RouteTblResponse(AsyncResult asyncResult, DataTable result, BaseRequest request, bool dummyResponse = false)
        {
            var device = request?.DiscoveryNode as Device;

            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success)
                {
                    _log.InfoFormat("{0}: SNMP response Success. <Rows = {1}> {2}", device.IP, result.Rows.Count, dummyResponse ? "<dummyResponse>" : "");
                    if (!device.IsDiscoveryLeaf  &&  result.Rows.Count > 0)
                    {
                        var ipsSet = new HashSet<string>();
                        foreach (DataRow row in result.Rows)
                        {
                            var ip = (string)row["7"];
                            if (int.Parse((string)row["8"]) == (int)RoutingEntryType.Indirect)
                            {
                                // On occasion the same ip will come more than once in the next hop column
                                if (ipsSet.Contains(ip))
                                {
                                    continue;
                                }
                                ipsSet.Add(ip);
                                _log.DebugFormat("{0}: trying to expand (via route) to <{1}>", device.IP, ip);
                                DiscoveryManager.Inst.StartSeedDeviceDiscovery(ip, device.HopCount, null);
                            }
                        }
                        if (!dummyResponse)
                        {
                            Discovery.DbDal.SaveExpansionTable(device.Id, "Route", result, device.RunId);
                            device.SnmpCredentialsData.SetRespondingCredential();
                        }
                    }
                }
                else
                {
                    _log.ErrorFormat("{0}: SNMP response Failed. <Result = {1}> <Desciption = {2}>", device.IP, asyncResult.Result, asyncResult.Description);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to process route table response. <IP = {0}> <Exception = {1}>", device.IP, ex);
                asyncResult.Result = AsyncResult.ResultValue.Fail;
                asyncResult.Description = "Corrupted data received";
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
            }
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult);
        }


        /// <summary>
        /// Stores every returned table, empty ones included, as a separate JSON attribute named by
        /// its table OID under device.RunId. Partial results are saved the same way as full ones;
        /// failures go to the node's HandleFailedSNMPResult.
        /// </summary>
        public static void CsaTblResponse(AsyncResult asyncResult, Dictionary<SnmpTblCommandsParams, DataTable> result, BaseRequest request)
        {
            var device = request?.DiscoveryNode as Device;

            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success ||
                    asyncResult.Result == AsyncResult.ResultValue.PartialResult)
                {
                    _log.InfoFormat("{0}: CSA SNMP ResultValue = {1}. <rows = {1}> <table count = {2}> <tables: {3}>", device.IP, asyncResult.Result, result.Count,
                        String.Join(", ", result.Keys.Select(cur => cur.TblOid).ToArray()));
                    device.SnmpCredentialsData.SetRespondingCredential();
                    foreach (KeyValuePair<SnmpTblCommandsParams, DataTable> tbl in result)
                    {
                        string dbValue = JsonConvert.SerializeObject(tbl.Value);
                        Discovery.DbDal.SaveDeviceAttributeToDb(device.Id, device.IP.ToString(), tbl.Key.TblOid, dbValue, device.RunId);
                    }
                }
                else
                {
                    _log.ErrorFormat("{0}: CSA SNMP response Failed. <Result = {1}> <Description = {2}>", device.IP, asyncResult.Result, asyncResult.Description);
                    request.DiscoveryNode?.HandleFailedSNMPResult(asyncResult);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while trying to save CSA SNMP table. <Exception = {1}>", device.IP, ex);
            }
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult);
        }

        /// <summary>
        /// Records the device's own interface addresses in IpAddressData, which FindSubnetToContain
        /// later reads (column "1" address, column "3" mask) to decide ARP expansion.
        /// TrySaveIpAddresses reports a clash by returning false and filling foundDeviceId; the
        /// device is then removed from the list and database, and the method returns after
        /// RaiseRequestCompleteEvent(true), skipping OnRequestCompleted. An empty table leaves
        /// IpAddressData unchanged and saves nothing.
        /// </summary>
        public static void AddressTblResponse(AsyncResult asyncResult, DataTable result, BaseRequest request, bool dummyResponse = false)
        {
            var device = request?.DiscoveryNode as Device;

            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success)
                {
                    _log.DebugFormat("{0}: Number of addresses retrieved: {1}", device.IP, result.Rows.Count);
                    device.SnmpCredentialsData.SetRespondingCredential();
                    if (result.Rows.Count > 0)
                    {
                        device.IpAddressData = result;

                        _log.Info($"IP Addresses for {device.Id} node are {string.Join(", ", result.Rows.Cast<DataRow>().Select(row => (string)row["1"]))}");

                        // Stays -1 unless TrySaveIpAddresses sets it; FindById may return null,
                        // hence the null-conditional IP in the message.
                        int foundDeviceId = -1;
                        if (!Discovery.DbDal.TrySaveIpAddresses(device.Id, result, ref foundDeviceId, DiscoveryManager.Inst.CurrentRunId))
                        {
                            var foundDevice = DeviceList.Inst.FindById(foundDeviceId);
                            string message = $"another device {foundDevice?.IP?.ToString()} already exists with one of the retrieved addresses {string.Join(", ", result.Rows.Cast<DataRow>().Select(row => (string)row["1"]))}. {device.IP} is skipped.";
                            DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(message,
                                                                          device.KeyForLog,
                                                                          DiscoveryManager.DiscoveryProgressMessageType.Warning,
                                                                          DiscoveryManager.DiscoveryProgressAreaType.IPArea,
                                                                          DiscoveryManager.DiscoveryProgressProtocolType.SNMP);
                            DeviceList.Inst.Remove(device);
                            Discovery.DbDal.DeleteDeviceByNodeId(device.Id);
                            request.RaiseRequestCompleteEvent(true);
                            return;
                        }

                        Discovery.DbDal.SaveDeviceAttributeToDb(device.Id, device.IP.ToString(), "1.3.6.1.2.1.4.20.1", JsonConvert.SerializeObject(result), DiscoveryManager.Inst.CurrentRunId);
                    }
                }
                else
                {
                    _log.InfoFormat("{0}: fail to retrieve addresses", device.IP);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while parsing ip addresses response <Exception = {1}>", device.IP, ex);
            }
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult);
        }


        /// <summary>
        /// Every row with both an IP (column "3") and a MAC (column "2") queues the MAC as delayed
        /// info for that IP, even on leaf devices. Expansion is narrower: the device must not be a
        /// leaf, the type in column "4" must be "3", and the IP must lie within one of the device's
        /// own subnets; the MAC is handed to the new seed.
        /// </summary>
        static public void ArpTblResponse(AsyncResult asyncResult, DataTable result, BaseRequest request, bool dummyResponse = false)
        {
            var device = request?.DiscoveryNode as Device;

            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success)
                {
                    _log.InfoFormat("{0}: SNMP response Success. <rows = {1}>", device.IP, result.Rows.Count);
                    // Read once before the loop and used for every row.
                    bool isLeaf = device.IsDiscoveryLeaf;
                    foreach (DataRow row in result.Rows)
                    {
                        var indexIP = row["3"] as string;
                        var type = row["4"] as string;
                        var physicalAddress = row["2"] as string;

                        if (!string.IsNullOrEmpty(indexIP) && !string.IsNullOrEmpty(physicalAddress)) {
                            var discoveredDeviceData = new Dictionary<string, string>();
                            try
                            {
                                discoveredDeviceData["MACAddress"] = physicalAddress;
                            }
                            catch (Exception ex)
                            {
                                _log.Info(ex.ToString());
                            }
                            if (discoveredDeviceData.Any()) {
                                DiscoveryManager.Inst?.SetDelayedInfo(indexIP, discoveredDeviceData);
                            }
                        }

                        if (!isLeaf && 
                            !string.IsNullOrEmpty(indexIP) &&
                            type == "3" && // dynamic (must be discovered the hard way)
                            FindSubnetToContain(device, indexIP))
                        {
                            _log.DebugFormat("{0}: trying to expand (via ARP) to <{1}>", device.IP, indexIP);
                            DiscoveryManager.Inst.StartSeedDeviceDiscovery(indexIP, device.HopCount, physicalAddress);
                        }
                    }
                    if (!dummyResponse)
                    {
                        Discovery.DbDal.SaveExpansionTable(device.Id, "ARP", result, device.RunId);
                        device.SnmpCredentialsData.SetRespondingCredential();
                    }
                }
                else
                {
                    _log.ErrorFormat("{0}: SNMP response Failed. <Result = {1}> <Desciption = {2}>", device.IP, asyncResult.Result, asyncResult.Description);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while processing ARP response <IP = {0}> <Exception = {1}>", device.IP, ex);
            }
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult);
        }

        /// <summary>
        /// Returns true at the first row of device.IpAddressData whose address (column "1") and
        /// mask (column "3") place ipAddress in the same subnet, and false when no row matches or
        /// there are no rows. An unparsable address throws into the ARP callback's catch.
        /// </summary>
        private static bool FindSubnetToContain(Device device, string ipAddress)
        {
            foreach (DataRow row in device.IpAddressData.Rows)
            {
                var ipAddressToCheck = IPAddress.Parse(ipAddress);
                var ipAddressToCheckAgainst = IPAddress.Parse((string)row["1"]);
                var subnetMask = IPAddress.Parse((string)row["3"]);
                if (IpUtils.IsInSameSubnet(ipAddressToCheck, ipAddressToCheckAgainst, subnetMask))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For each attribute-to-OID pair in oids, copies the string form of the matching response
        /// value into dev.Data and raises a property change for that attribute. OIDs missing from
        /// results leave the attribute as it was. The basic-information path calls it with
        /// BaseInfoState.STATE_OIDS.
        /// </summary>
        private static void UpdateDevice(Device dev, Dictionary<string, object> results, Dictionary<Device.AttributeType, string> oids)
        {
            _log.Info("UpdateDevice");
            foreach (KeyValuePair<Device.AttributeType, string> keyVal in oids)
            {
                _log.Info("keyVal.Value=" + keyVal.Value + " processing");
                if (results.ContainsKey(keyVal.Value))
                {
                    dev.Data[keyVal.Key] = results[keyVal.Value].ToString();
                    dev.ForceRaisePropertyChanged(keyVal.Key);
                }
                else
                    _log.Info("keyVal.Value=" + keyVal.Value + " ignored");
            }
        }

        #endregion
    }
}
