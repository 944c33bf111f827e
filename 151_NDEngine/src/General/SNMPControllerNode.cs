/*
 * Discovery node for an SNMP controller reached through a host-based credential model. It stores
 * whatever its SNMP queries return in the controller-info store, under a key taken from the
 * credential. It then hands the stored set for that key to CloudManagedDeviceList. The static
 * UpdateLocalDevices later reads one stored table back and updates serial, software and SKU of
 * discovered devices matched by MAC address.
 */
using CSAWrapper.Cli;
using static NDEngine.Discovery;
using Newtonsoft.Json;
using NDEngine.Models;
using NDEngine.SNMP;
using NDEngine.General.Managers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static NDEngine.General.Managers.DiscoveryManager;

namespace NDEngine.General
{
    public class SNMPControllerNode : SNMPSupportingDiscoveryNode
    {
        /// <summary>
        /// Supplies the host name, display text and SNMP credentials, and through GetKey the
        /// storage key.
        /// </summary>
        HostBasedSnmpCredentialModel _model;
        public SNMPControllerNode(HostBasedSnmpCredentialModel model)
        {
            _model = model;
        }
        public override string KeyForLog
        {
            get
            {
                return _model?.TextToDisplay;
            }
        }

        public override DiscoveryProgressAreaType ProgressAreaType
        {
            get
            {
                return DiscoveryProgressAreaType.CloudArea;
            }
        }

        public override System.Net.IPAddress IPForSnmp
        {
            get
            {
                // Resolves the host name by DNS and takes the first address, swallowing any
                // resolution error. When no address results,
                // MerakiControllerState.GetMerakiIPAddress is used.
                System.Net.IPAddress ip = null;
                try
                {
                    if (!string.IsNullOrEmpty(_model?.HostName)) {
                        ip = System.Net.Dns.GetHostAddresses(_model?.HostName)?.FirstOrDefault();
                    }

                }
                catch { }

                if (ip == null) {
                    ip = MerakiControllerState.GetMerakiIPAddress();
                }

                return ip;
            }
        }

        public override SnmpCredentialModel GetCurrentSnmpCredentialModel()
        {
            return _model;
        }
        string GetKey()
        {
            // Version 2 credentials are keyed by read community and all others by user name. The
            // same key is used for storing and reading back controller info.
            if (_model.Version == 2)
            {
                return _model.CommunityRead;
            }
            else
            {
                return _model.Username;
            }

        }
        public override void HandleSNMPResponse(Dictionary<SNMPCommand, string> dic,
                   Dictionary<string, object> result)
        {
            if (result != null)
            {
                foreach (KeyValuePair<string, object> kvp in result)
                {
                    // Scalars are stored as their ToString text under the returned OID string.
                    string val = kvp.Value.ToString();
                    Discovery.DbDal.AddSNMPControllerInfo(GetKey(), kvp.Key, val, DiscoveryManager.Inst.CurrentRunId);
                }
            }
        }
        public override void HandleSNMPResult(Dictionary<string, SnmpTblCommandsParams> commandsDictionary, AsyncResult asyncResult, Dictionary<SnmpTblCommandsParams, System.Data.DataTable> result)
        {
            if (result != null)
            {
                foreach (KeyValuePair<SnmpTblCommandsParams, System.Data.DataTable> kvp in result)
                {
                    // Each table is stored as JSON under its table OID, the form
                    // UpdateSNForLocalDevices later deserializes.
                    string val = JsonConvert.SerializeObject(kvp.Value);
                    Discovery.DbDal.AddSNMPControllerInfo(GetKey(), kvp.Key.TblOid, val, DiscoveryManager.Inst.CurrentRunId);

                }
            }
            // Reads back the values stored under this key; they are passed on only when the lookup
            // returns a dictionary.
            Dictionary<string, string> snmpInfo = Discovery.DbDal.GetSnmpConrollerInfo(GetKey(), -1);
            if (snmpInfo != null)
            {
                CloudManagedDeviceList.Inst?.AddFromSNMPController(snmpInfo);
            }
        }

        public static void UpdateLocalDevices(Action<string> updateUImethod)
        {
            IEnumerable<string> vals = Discovery.DbDal.GetAllSNMPControllerInfoForOID("1.3.6.1.4.1.29671.1.1.4.1", -1);
            if (vals != null && vals.Any())
            {
                int count = 0;
                // Identical JSON strings are processed once. Because count is tested before it is
                // incremented, the progress callback fires on the 1st, 11th, 21st value and so on.
                foreach (var oneVal in vals.Distinct())
                {
                    if (count++ % 10 == 0)
                    {
                        updateUImethod?.Invoke("Updating discoverd devices by SNMP Cloud data");
                    }
                    UpdateSNForLocalDevices(oneVal);
                }

            }

        }
        public static void UpdateSNForLocalDevices(string val)
        {
            try
            {
                // Any failure parsing or applying one value is logged, and UpdateLocalDevices
                // moves on to the next value.
                UpdateSNForLocalDecices(JsonConvert.DeserializeObject<DataTable>(val));
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
            }

        }

        static void UpdateSNForLocalDecices(DataTable dt)
        {

            foreach (DataRow dr in dt.Rows)
            {
                string mac = dr["1"] as string;
                if (!string.IsNullOrEmpty(mac))
                {

                    string currentSoftware = dr["8"] as string;
                    string fixSku = CloudManagedDevice.FixMerakiSKU(dr["9"] as string);
                    string snProper = dr["2"] as string;
                    Device.UpdateSNFromExtrnalSourceForMAC(mac, null, currentSoftware, fixSku, snProper, Device.MatchMACInfoNode.SourceType.MerakiControllerSNMP);
                }

            }
        }
        public override void HandleSNMPResults(Dictionary<SNMPCommand, SnmpTblCommandsParams> commandsDictionary, Dictionary<SnmpTblCommandsParams, System.Data.DataTable> result)
        {
        }
    }
}
