/*
 * Deserializes the CDS collection input XML, in the collector namespace, into nested data classes
 * and flattens it into lists of SNMP tables and CLI commands to fetch. LoadCDWSCollectionInput
 * reads the file with XmlSerializer, then CleanEmptyCriteria sets to null any criteria with
 * neither osType nor sysObjectIds. GetSnmpData and GetTelnetData walk report, collection and SNMP
 * or CLI entries, skip null arrays at each level, and build one result per table or per command.
 * The cleanup must run before GetTelnetData, because the criteria type it reports depends on
 * whether criteria is null.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace DiscoveryEngine
{
    public class CsaXml
    {
        /// <summary>
        /// One logger for the class, named after its declaring type.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Root element data in the collector namespace; repeated report children map straight to
        /// the report array with no wrapper element.
        /// </summary>
        [XmlType(AnonymousType = true, Namespace = "http://www.cisco.com/collector")]
        [XmlRoot(Namespace = "http://www.cisco.com/collector", IsNullable = false)]
        public class data
        {
            [XmlElement("report")]
            public Report[] report { get; set; }

            /// <summary>
            /// Returns an empty list, not null, when there are no reports. Each SNMP entry with a
            /// table yields one item holding the table OID and its column OIDs in document order,
            /// and entries without a table are skipped.
            /// </summary>
            public List<CsaSnmpTableDataToGet> GetSnmpData()
            {
                var snmpTablesToGet = new List<CsaSnmpTableDataToGet>();
                if (report == null) { return snmpTablesToGet; }

                foreach (Report r in report)
                {
                    if (r.collection != null)
                    {
                        foreach (ReportData data in r.collection)
                        {
                            if (data.SNMPs != null)
                            {
                                foreach (SnmpData snmpData in data.SNMPs)
                                {
                                    if (snmpData.table != null)
                                    {
                                        var t = new CsaSnmpTableDataToGet();
                                        t.TableOid = snmpData.table.OID;
                                        t.ColumnsOids = new List<string>(snmpData.table.column.Select(item => item.OID));
                                        snmpTablesToGet.Add(t);
                                    }
                                }
                            }
                        }
                    }
                }
                return snmpTablesToGet;
            }

            /// <summary>
            /// Builds one CsaCliDataToGet per CLI that has a command element, so a collection with
            /// three CLI commands yields three items, each with a one-element Commands list.
            /// </summary>
            public List<CsaCliDataToGet> GetTelnetData()
            {
                var telnetDataToGet = new List<CsaCliDataToGet>();
                if (report == null) { return telnetDataToGet; }

                foreach (Report r in report)
                {
                    if (r.collection != null)
                    {
                        foreach (ReportData data in r.collection)
                        {
                            if(data.CLIs != null)
                            {
                                // The criteria type is decided once per collection. sysObjectIds
                                // is checked after osType, so when both are present the result is
                                // SysOid; with neither, or with criteria removed by
                                // CleanEmptyCriteria, it stays None.
                                CriteriaType criteriaType = CriteriaType.None;
                                if (data.criteria != null)
                                {
                                    if (data.criteria.osType != null)
                                    {
                                        criteriaType = CriteriaType.OsType;
                                    }

                                    if (data.criteria.sysObjectIds != null)
                                    {
                                        criteriaType = CriteriaType.SysOid;
                                    }
                                }

                                foreach (CliData cli in data.CLIs)
                                {
                                    if(cli.command != null)
                                    {
                                        var t = new CsaCliDataToGet();
                                        t.CriteriaType = criteriaType;
                                        // Criteria is left unset here; the command, its mode and
                                        // the criteria type are carried into the result.
                                        t.Commands = new List<string> { cli.command };
                                        t.Mode = cli.mode;
                                        t.Criteria = null;
                                        telnetDataToGet.Add(t);
                                    }
                                }
                            }
                        }
                    }
                }
                return telnetDataToGet;
            }

            [XmlType(AnonymousType = true, Namespace = "http://www.cisco.com/collector")]
            public class Report
            {
                public string reportName { get; set; }

                [XmlElement("collection")]
                public ReportData[] collection { get; set; }
            }

            [XmlType(AnonymousType = true, Namespace = "http://www.cisco.com/collector")]
            public class ReportData
            {
                /// <summary>
                /// With no XmlArray attribute the wrapper element takes the property name, so this
                /// maps SNMPs holding SNMP items; CLIs and sysObjectIds follow the same rule.
                /// </summary>
                [XmlArrayItem("SNMP", IsNullable = false)]
                public SnmpData[] SNMPs { get; set; }

                [XmlArrayItem("CLI", IsNullable = false)]
                public CliData[] CLIs { get; set; }

                public Criteria criteria { get; set; }
            }

            [XmlType(AnonymousType = true, Namespace = "http://www.cisco.com/collector")]
            public class SnmpData
            {
                public SnmpTable table { get; set; }
            }

            [XmlType(AnonymousType = true, Namespace = "http://www.cisco.com/collector")]
            public class SnmpTable
            {
                public string OID { get; set; }

                [XmlElement("column")]
                public SnmpColumn[] column { get; set; }
            }

            [XmlType(AnonymousType = true, Namespace = "http://www.cisco.com/collector")]
            public class SnmpColumn
            {
                public string OID { get; set; }
            }

            [XmlType(AnonymousType = true, Namespace = "http://www.cisco.com/collector")]
            public class CliData
            {
                public string command { get; set; }

                public string mode { get; set; }
            }

            [XmlType(AnonymousType = true, Namespace = "http://www.cisco.com/collector")]
            public class Criteria
            {
                [XmlArrayItem("sysObjectId", IsNullable = false)]
                public string[] sysObjectIds { get; set; }

                public string osType { get; set; }
            }
        }

        /// <summary>
        /// Flattened result of GetSnmpData for one SNMP table.
        /// </summary>
        public class CsaSnmpTableDataToGet
        {
            public string TableOid { get; set; }
            public List<string> ColumnsOids { get; set; }
        }

        /// <summary>
        /// Flattened result of GetTelnetData; Mode is the raw mode text copied from the CLI entry.
        /// </summary>
        public class CsaCliDataToGet
        {
            public string Criteria { get; set; }
            public CriteriaType CriteriaType { get; set; }
            public List<string> Commands { get; set; }
            public string Mode { get; set; }
        }

        /// <summary>
        /// Returns null when the file is missing, when the reader is not on an element the
        /// serializer accepts, or when deserialization throws; errors are logged, not rethrown. The
        /// file is opened read-only with FileShare.Read, so other readers can hold it open at the
        /// same time.
        /// </summary>
        public static data LoadCDWSCollectionInput(string fileName)
        {
            _log.InfoFormat("Loading data. <Path = {0}>", fileName);
            if (!File.Exists(fileName))
            {
                _log.ErrorFormat("File does not exist, can't load data. <File = {0}>", fileName);
                return null;
            }

            try
            {
                var formatter = new XmlSerializer(typeof(data));

                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var xmlReader = XmlReader.Create(fs))
                {
                    // CanDeserialize checks the root element against the data type before
                    // Deserialize is attempted.
                    if (formatter.CanDeserialize(xmlReader))
                    {
                        var result = formatter.Deserialize(xmlReader) as data;
                        // Runs on every successful load, so callers of GetTelnetData see a null
                        // criteria rather than an empty one.
                        CleanEmptyCriteria(result);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Load data failed <fileName = {0}> <Exception = {1}>", fileName, ex);
            }

            return null;
        }

        /// <summary>
        /// A criteria whose osType and sysObjectIds are both null is replaced by null, so it is
        /// treated the same as a collection with no criteria element.
        /// </summary>
        private static void CleanEmptyCriteria(data dataToClean)
        {
            if (dataToClean == null || dataToClean.report == null)
            {
                return;
            }

            foreach (var r in dataToClean.report)
            {
                if (r.collection == null)
                {
                    continue;
                }

                foreach (var data in r.collection)
                {
                    if (data.criteria == null)
                    {
                        continue;
                    }

                    if (data.criteria.osType == null && data.criteria.sysObjectIds == null)
                    {
                        data.criteria = null;
                    }
                }
            }
        }

        /// <summary>
        /// The values follow the precedence used by GetTelnetData: SysOid outranks OsType, and None
        /// means no usable criteria.
        /// </summary>
        public enum CriteriaType
        {
            None = 0,
            OsType = 1,
            SysOid = 2
        }
    }
}
