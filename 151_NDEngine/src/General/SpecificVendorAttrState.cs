/*
 * Collects vendor-specific string attributes over SNMP, driven by an XML resource that maps device
 * sysOIDs to named OIDs. The constructor loads that file once into attrMap. GetMapInfo picks the
 * entry matching a device's sysOID. DoState then queues one value request for those OIDs, and
 * Callback stores the returned values in the database and on the device. ShouldSkip and Callback
 * both call GetMapInfo again instead of keeping its result, so all three work from the same
 * lookup.
 */
using NDEngine.General.Managers;
using NDEngine.Models;
using NDEngine.SNMP;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NDEngine.General
{
    public class SpecificVendorAttrState : State
    {
        /// <summary>
        /// Result kind parsed from the XML "type" attribute: "STRING" and "TABLE" map to their
        /// members and any other value maps to Unknown.
        /// </summary>
        private enum ResultType
        {
            Unknown = 0,
            StringResultType = 1,
            TableResultType = 2,
        }

        /// <summary>
        /// sysOID pattern -&gt; (attribute name -&gt; (OID, result kind)); stays null if the
        /// resource cannot be loaded or parsed.
        /// </summary>
        Dictionary<string, Dictionary<string, Tuple<string, ResultType>>> attrMap;

        public override string DisplayText
        {
            get { return "Collect Vendor Specific Attributes..."; }
        }

        public override string Name
        {
            get { return "SpecificVendorAttr"; }
        }

        public override void DoState(Device device)
        {
            var mapFromFile = GetMapInfo(device);
            // A device with no matching entry, or an entry with no STRING attributes, gets no
            // request.
            if (mapFromFile == null || !mapFromFile.Any())
            {
                _log.InfoFormat("{0}: SpecificVendorAttrState Map is Empty. Discovery ignored ", device.IP);
                return;
            }

            var request = new SnmpValueRequest(device, Callback);
            // One request carries every mapped OID; Callback later looks each attribute's value up
            // by that OID.
            request.Command = new SnmpValCommParams() { Oids = new List<string>(mapFromFile.Values) };

            // A state already completed successfully is not queried again; completion is reported
            // directly with a null result and the dummy flag set.
            if (device.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Simulating SpecificVendorAttrState complete", device.IP);
                DiscoveryManager.Inst.OnRequestCompleted(request, null, true);
            }
            else
            {
                _log.InfoFormat("{0}: SpecificVendorAttrState RequestQueue ", device.IP);
                DiscoveryManager.RequestQueue.Enqueue(request);
            }
        }

        public SpecificVendorAttrState()
        {
            // Any exception while loading or parsing is swallowed and leaves attrMap null, so
            // GetMapInfo returns null and ShouldSkip skips this state for every device.
            try
            {
                var doc = XDocument.Load(System.IO.Path.Combine(Utils.GeneralUtils.GetNDResourcesDirectoryPath(), "VendorSpecifiqQueries.xml"));
                if (doc != null)
                {
                    // Each "mibProduct" element with a non-empty "oid" attribute becomes a key.
                    // Its "mibVar" descendants with a non-empty "attrName" become the inner map.
                    // Duplicate product OIDs or duplicate attribute names under one product make
                    // ToDictionary throw, which the catch turns into a null map.
                    attrMap = doc.Descendants("mibProduct")
                        .Select(cur => new { key = cur.Attribute("oid")?.Value, node = cur })
                        .Where(cur => !string.IsNullOrEmpty(cur.key))
                        .Select(cur => new
                        {
                            key = cur.key,
                            nodes1 = cur.node?.Descendants("mibVar").Select(cur1 => new
                            {
                                attrName = cur1.Attribute("attrName")?.Value,
                                oid = cur1.Attribute("oid")?.Value,
                                typeStr = cur1.Attribute("type")?.Value
                            })
                            .Where(cur1 => !string.IsNullOrEmpty(cur1.attrName))
                            .ToDictionary(cur1 => cur1.attrName, cur1 =>
                            {
                                // A missing "type" attribute leaves the attribute as Unknown,
                                // which GetMapInfo then ignores.
                                var dataType = ResultType.Unknown;
                                if (cur1.typeStr == "STRING")
                                {
                                    dataType = ResultType.StringResultType;
                                }
                                else if (cur1.typeStr == "TABLE")
                                {
                                    dataType = ResultType.TableResultType;
                                }

                                return Tuple.Create(cur1.oid, dataType);
                            })
                        })
                       .ToDictionary(cur => cur.key, cur => cur.nodes1);
                }
            }
            catch { }
        }

        public override bool ShouldSkip(Device device)
        {
            if (base.ShouldSkip(device))
                return true;

            var mapFromFile = GetMapInfo(device);
            var ret = mapFromFile == null || !mapFromFile.Any();
            _log.InfoFormat("{0}: SpecificVendorAttrState ShouldSkip={1} ", device.IP, ret);
            return ret;
        }

        /// <summary>
        /// Returns attribute name -&gt; OID for the first attrMap entry that matches the device's
        /// SysOID, keeping only STRING attributes. A key matches either exactly or, when it ends in
        /// '*', as a prefix. For example, key "1.3.6.1.4.1.9.*" becomes prefix "1.3.6.1.4.1.9.",
        /// which matches SysOID "1.3.6.1.4.1.9.1.5". Returns null for a null device, a null SysOID,
        /// no loaded map or no match, and an empty dictionary when the match has no STRING
        /// attributes.
        /// </summary>
        public Dictionary<string, string> GetMapInfo(Device device)
        {
            var sysOid = device?.SysOID;

            if (sysOid == null || attrMap == null)
                return null;

            foreach (var pair in attrMap)
            {
                var bEqual = false;
                if (pair.Key == sysOid)
                {
                    bEqual = true;
                }
                else if ((pair.Key.Length > 0) && (pair.Key[pair.Key.Length - 1] == '*'))
                {
                    var prefix = pair.Key.Substring(0, pair.Key.Length - 1);
                    bEqual = sysOid.IndexOf(prefix) == 0;
                }
                if (bEqual)
                {
                    // Entries are tried in dictionary enumeration order, so when several patterns
                    // match, whichever comes first there wins.
                    return pair.Value.Where(cur => cur.Value.Item2 == ResultType.StringResultType)
                        .ToDictionary(cur => cur.Key, cur => cur.Value.Item1);

                }
            }
            return null;
        }

        /// <summary>
        /// Handles the response to the request built in DoState. Success and PartialResult are
        /// parsed; any other outcome is only passed on. OnRequestCompleted runs at the end in every
        /// case, so the discovery flow moves on even when nothing was stored.
        /// </summary>
        public void Callback(AsyncResult asyncResult, Dictionary<string, object> result, BaseRequest request, bool dummyResponse = false)
        {
            var device = request?.DiscoveryNode as Device;

            _log.InfoFormat("{0}: SpecificVendorAttrState Callback ", device.IP);


            if (asyncResult != null)
            {
                if (asyncResult.Result == AsyncResult.ResultValue.Success || asyncResult.Result == AsyncResult.ResultValue.PartialResult)
                {
                    _log.InfoFormat("{0}: SpecificVendorAttrState Callback Start Parsing", device.IP);
                    // The mapping is looked up again from the device's SysOID, so it matches the
                    // OIDs the request was built from as long as SysOID has not changed since.
                    var attrOids = GetMapInfo(device);
                    if (attrOids != null && result != null)
                    {
                        // The device is saved or updated before its attributes are written under
                        // device.Id.
                        DiscoveryManager.SaveOrUpdateDevice(device);

                        // Keeps only attributes whose OID came back with a non-null value; with a
                        // partial result, missing OIDs are simply dropped.
                        var resDic = attrOids.Select(pair =>
                        {
                            object val = null;
                            var bHasValue = result.TryGetValue(pair.Value, out val);
                            var attValueStr = val?.ToString();
                            return new { pair, attValueStr, bHasValue };
                        })
                            .Where(cur => cur.bHasValue && cur.attValueStr != null)
                            .ToDictionary(cur => cur.pair.Key, cur => cur.attValueStr);

                        Discovery.DbDal.SaveDeviceAttributesToDb(device.Id, device.IP.ToString(), resDic, DiscoveryManager.Inst.CurrentRunId);

                        foreach (var cur in resDic)
                        {
                            Device.AttributeType attr = Device.AttributeType.RunId;
                            // Attribute names that parse to a Device.AttributeType are also copied
                            // onto the device and raise a change notification; any other names are
                            // stored in the database only.
                            if (Device.TryToParseAttrType(cur.Key, out attr))
                            {
                                device.Data[attr] = cur.Value;
                                device.ForceRaisePropertyChanged(attr);
                            }
                        }
                    }
                }
            }
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, dummyResponse);
        }
    }
}
