/*
 * Reads a wireless controller's access point table over SNMP and turns each AP row into an
 * inventory node. DoState either replays the stored BNS_AP table or queues a walk of the columns
 * in NamesToIdsDictionary, and both paths end in BNSAPTblResponse. That callback records the
 * completion state and stores the raw table as JSON. It then builds a serial-to-SKU map from the
 * controller's saved entity table and passes every row through HandleRow and GenerateBaseNode.
 * Finally it saves the table for later replay and reports the request complete. ShouldSkip forces
 * the state to run under one fixed sysOID prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static NDEngine.Discovery;
using Newtonsoft.Json;
using NDEngine.SNMP;
using static NDEngine.General.Managers.DiscoveryManager;

namespace NDEngine.General
{
    public class BNSAPTblSnmpState : State
    {
        /// <summary>
        /// Maps column names to table column numbers. The values are both the columns DoState
        /// requests and the keys read from each result row.
        /// </summary>
        public static readonly Dictionary<string, string> NamesToIdsDictionary = new Dictionary<string, string>
        {
            { "bsnAPDot3MacAddress", "1" },
            { "bsnAPName", "3" },
            { "bsnAPSoftwareVersion", "8" },
            { "bsnAPPrimaryMwarName", "10" },
            { "bsnAPModel", "16" },
            { "bsnAPSerialNumber", "17" },
            { "bsnApIpAddress", "19" },
            { "bsnAPNetmask", "26" },
            { "bsnAPIOSVersion", "31" }
        };

        public const string BNS_AP_TABLE_NAME = "BNS_AP";

        public override string DisplayText
        {
            get
            {
                return "Retrieving AP Table...";
            }
        }

        public override string Name
        {
            get
            {
                return "BNSAPTable";
            }
        }

        public override void DoState(Device device)
        {
            SnmpTblRequest request = new SnmpTblRequest(device, BNSAPTblResponse)
            {
                Command = new SnmpTblCommandsParams("1.3.6.1.4.1.14179.2.2.1.1", NamesToIdsDictionary.Values.Select(cur => Convert.ToInt32(cur)).ToArray(), null)
            };


            if (device.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Simulating  BNS AP Tabl response...", device.IP);
                DataTable result = Discovery.DbDal.LoadExpansionTable(device.Id, BNS_AP_TABLE_NAME);
                BNSAPTblResponse(new AsyncResult(AsyncResult.ResultValue.Success, ""), result, request, true);
            }
            else
            {
                RequestQueue.Enqueue(request);
            }
        }

        public override bool ShouldSkip(Device device)
        {
            string sysOid = device.SysOID;
            // A sysOID starting with 1.3.6.1.4.1.14179 means the state is never skipped here. A
            // null or other sysOID falls back to the base rule.
            if ( sysOid != null && sysOid.IndexOf( "1.3.6.1.4.1.14179" ) == 0 )
            {
                return false;
            }
            return base.ShouldSkip(device);
        }

        public static string ExtractIPAddress(DataRow dr)
        {
            return dr["19"] as string;
        }

        static HierachicalInfo.InventoryInfoEx GenerateBaseNode(DataRow dr)
        {

            // A row with no address in column 19 yields null, so that AP gets no base node.
            string ipaddress = (dr["19"] as string);
            if (string.IsNullOrEmpty(ipaddress))
            {
                return null;
            }
            HierachicalInfo.InventoryInfoEx inventoryInfo = new HierachicalInfo.InventoryInfoEx()
            {
                IPAddress = ipaddress,
                MACAddress = dr["1"] as string,
                Name = dr["3"] as string,
                SWVersion = dr["8"] as string,
                PID = dr["16"] as string,
                SN = dr["17"] as string,
                IOSVersion = dr["31"] as string,
                IPMask = dr["26"] as string
            };
            return inventoryInfo;
        }

        public static void BNSAPTblResponse(AsyncResult asyncResult, DataTable result, BaseRequest request, bool dummyResponse = false)
        {
            Device mainDevice = request?.DiscoveryNode as Device;
            try
            {
                // Set before any processing, so the state is recorded even if a later step throws.
                mainDevice.SetCompletionState(asyncResult.Result);

                if (asyncResult.Result == AsyncResult.ResultValue.Success)
                {
                    _log.InfoFormat("{0}: SNMP response Success. <Rows = {1}> {2}", mainDevice.IP, result.Rows.Count, dummyResponse ? "<dummyResponse>" : "");

                    string val = JsonConvert.SerializeObject(result);
                    Discovery.DbDal.SaveDeviceAttributeToDb(mainDevice.Id, mainDevice.IP.ToString(),
                                     "1.3.6.1.4.1.14179.2.2.1.1", val,
                                     mainDevice.RunId);
                    // SKUs from the map are applied only when the controller's sysOID equals this
                    // exact value; the flag is passed on to GenerateDeviceFromInventoryInfo.
                    bool bSetSku = mainDevice.SysOID == "1.3.6.1.4.1.9.1.1069";
                    Dictionary<string, string> snToSkuMap = new Dictionary<string, string>();
                    if (result.Rows.Count > 0)
                    {
                        // Loads the controller's stored entity table (ENTITY-MIB entPhysicalTable)
                        // only when APs were returned. Column 11 is the serial number and column
                        // 13 the model name used as SKU.
                        string mainEntity = Discovery.DbDal.GetAttrVal(mainDevice.Id, 
                            "1.3.6.1.2.1.47.1.1.1.1",
                            -1);
                        if (!string.IsNullOrEmpty(mainEntity))
                        {
                            var entityTable = JsonConvert.DeserializeObject<DataTable>(mainEntity);
                            foreach (DataRow dr in entityTable.Rows)
                            {
                                string sn = dr["11"] as string;
                                string sku = dr["13"] as string;
                                // Rows missing either value are ignored. For a repeated serial the
                                // first row wins, e.g. serial X seen with SKU A and then B maps to
                                // A.
                                if (!string.IsNullOrEmpty(sku) &&
                                    !string.IsNullOrEmpty(sn) &&
                                    !snToSkuMap.ContainsKey(sn) )
                                {
                                    snToSkuMap[sn] = sku;
                                }
                            }
                        }
                    }
                    foreach (DataRow dr in result.Rows)
                    {
                        HandleRow(mainDevice, bSetSku, snToSkuMap, dr);
                    }
                    // Saved after the rows are handled; this is the table that LoadExpansionTable
                    // returns when the state is replayed.
                    Discovery.DbDal.SaveExpansionTable(mainDevice.Id, BNS_AP_TABLE_NAME, result, mainDevice.RunId);
                } 
                else
                {
                    _log.ErrorFormat("{0}: SNMP response Failed. <Result = {1}> <Desciption = {2}>", mainDevice.IP, asyncResult.Result, asyncResult.Description);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while processing BNS AP response <IP = {0}> <Exception = {1}>", mainDevice.IP, ex);
            }

            // Sits outside the try/catch, so the request is reported complete on success, on
            // failure and after a caught exception alike.
            Inst.OnRequestCompleted(request, asyncResult);
        }
        static void HandleRow(Device mainDevice, bool bSetSKU, Dictionary<string, string> snToSKUMap, DataRow dr)
        {
            HierachicalInfo.InventoryInfoEx baseNode = GenerateBaseNode(dr);
            GenerateDeviceFromInventoryInfo(mainDevice, bSetSKU, snToSKUMap, baseNode);
        }
    }
}
