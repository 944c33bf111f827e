/*
 * Supplies custom SNMP commands for discovery states. A static set is loaded once, on first use of
 * the class, from the MIBQUERIESEOX.XML mapping file plus per-table Grid files.
 * GetFilteredCommands picks the entries whose feature criteria cover a device and adds matching
 * commands from the discovery configuration. GetAttrName gives each command the attribute name its
 * results are stored under.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CSAWrapper.Cli;
using log4net;
using NDEngine.General.Managers;
using NDEngine.Utils;
using NDCliClient;

namespace NDEngine.General.States
{
    public class SNMPCustomStateHelper
    {
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly string CustomAttrPrefixTBL = "SNMPCustom_TBL_";
        public static readonly string CustomaAttrPrefixVAL = "SNMPCustom_VAL_";

        public static readonly string AttrPrefixTBL = "SNMP_TBL_";
        public static readonly string AttrPrefixVAL = "SNMP_VAL_";
        /// <summary>
        /// Load errors are logged and not rethrown, so this set keeps whatever was read before the
        /// failure and may be empty.
        /// </summary>
        private static readonly HashSet<SNMPCommand> _globalList = LoadGlobalList();

        /// <summary>
        /// Uses AttributeName, or the OID when that is empty. A command outside the file set gets
        /// SNMPCustom_TBL_ when it has columns and SNMPCustom_VAL_ otherwise. For example, OID
        /// 1.2.3 with no name or columns becomes SNMPCustom_VAL_1.2.3.
        /// </summary>
        public static string GetAttrName(SNMPCommand snmp)
        {
            string res = string.IsNullOrEmpty(snmp.AttributeName) ? snmp.OID : snmp.AttributeName;

            // skip ones loaded from the mapping file - they already have a prefix
            if (!_globalList.Contains(snmp))
            {
                var prefix = (snmp?.Columns != null && snmp.Columns.Any() ? CustomAttrPrefixTBL : CustomaAttrPrefixVAL);
                return prefix + res;
            }
            return res;

        }

        public static IEnumerable<SNMPCommand> GetFilteredCommands(Device device)
        {
            // A file command is kept when one of its criteria covers the device and one of three
            // holds: its context is empty, no discovery configuration exists, or the configuration
            // is CSA and the context is CDS.
            var customCommandsByFeature = _globalList.Where(cur => cur.FeaturesCriteria != null && cur.FeaturesCriteria.Any(f => CliStateBase.IsCoveredByFeature(device, null, f)) &&
                    (string.IsNullOrEmpty(cur.Context) || DiscoveryManager.Inst?.DiscoveryConfig == null || (DiscoveryManager.Inst.DiscoveryConfig.IsCSA() && cur.Context == "CDS")));

            // Configuration commands are filtered by feature only. Union yields each command once
            // by SNMPCommand equality. The result is lazy and is evaluated again on each
            // enumeration.
            var features = DiscoveryManager.Inst?.DiscoveryConfig?.SNMPCommandsList?
                .Where(cur => cur.FeaturesCriteria != null && cur.FeaturesCriteria.Any(f => CliStateBase.IsCoveredByFeature(device, null, f)));

            if (features != null)
            {
                customCommandsByFeature = customCommandsByFeature.Union(features);
            }

            return customCommandsByFeature;
        }

        private static HashSet<SNMPCommand> LoadGlobalList()
        {
            var all = new List<SNMPCommand>();
            try
            {
                string directory = GeneralUtils.GetFilesDirectoryPath();
                var doc = XDocument.Load(Path.Combine(GeneralUtils.GetMIBSMAPDirectoryPath(), "MIBQUERIESEOX.XML"));

                var products = doc.Descendants("mibProduct");

                foreach (var prod in products)
                {
                    var productOID = prod.Attribute("oid")?.Value;
                    if (string.IsNullOrEmpty(productOID))
                    {
                        continue;
                    }

                    // Each product yields one criterion with the CDS prefix, matching devices by
                    // this product's sysObjectID.
                    var expertCriteria = new CliFeatureCriteria { FeaturePrefix = "CDS", SysObjIdsList = new[] { productOID }.ToList() };
                    var mibSets = prod.Element("mibVarList")?.Elements("mibVar");
                    
                    if (mibSets == null)
                    {
                        continue;
                    }
                    var qualifiedMibSets = mibSets.Where(cur => cur.Attribute("attrName") != null);

                    foreach (var mibSet in qualifiedMibSets)
                    {
                        var type = mibSet.Attribute("type")?.Value;
                        List<SNMPColumnInfo> colInfoList = null;
                        // A TABLE entry whose Grid file is missing is skipped entirely. Otherwise
                        // its columns come from the first columnList, keeping only column elements
                        // whose oid attribute parses as an integer. If none parse, Columns stays
                        // null.
                        if (type == "TABLE")
                        {
                            var gridPath = Path.Combine(directory, "Grid", mibSet.Attribute("attrName").Value + ".XML");
                            if (!File.Exists(gridPath))
                            {
                                continue;
                            }
                            var doc1 = XDocument.Load(gridPath);
                            if (doc1 != null)
                            {
                                var colListNode = doc1.Descendants("columnList").FirstOrDefault();

                                if (colListNode != null)
                                {
                                    foreach (var columnNode in colListNode.Elements("column"))
                                    
                                    {
                                        int iter = 0;
                                        if (int.TryParse(columnNode.Attribute("oid")?.Value, out iter))
                                        {
                                            if (colInfoList == null)
                                            {
                                                colInfoList = new List<SNMPColumnInfo>();
                                            }
                                            colInfoList.Add(new SNMPColumnInfo() { Index = iter, Name = columnNode.Attribute("attrName")?.Value });
                                        }
                                    }

                                }

                            }
                        }

                        // The attribute name gets SNMP_TBL_ for tables and SNMP_VAL_ otherwise.
                        // Every type other than TABLE is single-valued, and HEX_IP also marks the
                        // value as hex.
                        all.Add(new SNMPCommand()
                        {
                            FeaturesCriteria = new[] { expertCriteria }.ToList(),
                            OID = mibSet.Attribute("oid")?.Value,
                            AttributeName = (type == "TABLE" ? AttrPrefixTBL : AttrPrefixVAL) + mibSet.Attribute("attrName")?.Value,
                            Context = mibSet.Attribute("context")?.Value,
                            IsSingleValue = type != "TABLE",
                            IsHEX = type == "HEX_IP",
                            Columns = colInfoList
                        });
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
            }
            return new HashSet<SNMPCommand>(all);
        }
    }
}
