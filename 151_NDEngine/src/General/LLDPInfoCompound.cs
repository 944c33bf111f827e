/*
 * Turns SNMP table results, each stored in the input map as JSON text under an OID key, into typed
 * rows: local ports, remote entries, and a key-to-IP list built from management address rows.
 * Generate reads each JSON string into a DataTable with Json.NET and reads cells by the column
 * names "0", "1" and so on. A cell that is not a string becomes null. The port table is required.
 * The other two tables are optional, and their lists stay null when the data is missing or has no
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Data;

namespace NDEngine.General
{
    public class LlldpLocPort
    {
        public string LldpLocPortNum { get; set; }
        public string lldpLocPortIdSubtype { get; set; }
        public string LldpLocPortId { get; set; }
        public string LldpLocPortDesc { get; set; }
    }

    public class LldpRem
    {
        public string BaseKey { get; set; }
        public string LldpRemTimeMark { get; set; }
        public string LldpRemLocalPortNum { get; set; }
        /// <summary>
        /// Takes the second dot-separated part of BaseKey: "0.12.3" gives "12". When BaseKey is
        /// empty or has no dot, as with "5", it falls back to LldpRemLocalPortNum.
        /// </summary>
        public string CalculatedPortNumber
        {
            get
            {
                if (!string.IsNullOrEmpty(BaseKey))
                {
                    var keys = BaseKey.Split('.');
                    if (keys.Length >= 2)
                    {
                        return keys[1];
                    }
                }
                return LldpRemLocalPortNum;
            }
        }
        public string LldpRemIndex { get; set; }
        public string LldpRemChassisIdSubtype { get; set; }
        public string LldpRemChassisId { get; set; }
        public string LldpRemPortIdSubtype { get; set; }
        public string LldpRemPortId { get; set; }
        public string lldpRemPortDesc { get; set; }
    }

    public class LldpRemManAddrCalculatedInfo
    {
        public string CalculatedKey { get; set; }
        public string CalculatedIP { get; set; }
    }

    public class LLDPInfoCompound
    {
        public List<LlldpLocPort> Ports { get; set; }
        public List<LldpRem> Rems { get; set; }
        public List<LldpRemManAddrCalculatedInfo> AddressCalcInfo { get; set; }

        /// <summary>
        /// Returns null when the port entry is missing or empty or has no rows. A missing or empty
        /// remote or address entry only leaves that list null.
        /// </summary>
        public static LLDPInfoCompound Generate(Dictionary<string, string> map)
        {
            string locPortTblXml;
            if (!map.TryGetValue("1.0.8802.1.1.2.1.3.7.1", out locPortTblXml) || string.IsNullOrEmpty(locPortTblXml))
            {
                return null;
            }
            var result = new LLDPInfoCompound() { Ports = new List<LlldpLocPort>() };
            using (var table = JsonConvert.DeserializeObject<DataTable>(locPortTblXml))
            {
                if (table.Rows.Count == 0)
                {
                    return null;
                }
                foreach (DataRow row in table.Rows)
                {
                    // Column "1" of the port table is not read.
                    result.Ports.Add(new LlldpLocPort { LldpLocPortNum = row["0"] as string, lldpLocPortIdSubtype = row["2"] as string, LldpLocPortId = row["3"] as string, LldpLocPortDesc = row["4"] as string });
                }
            }

            string lldpRemTblXml;
            if (map.TryGetValue("1.0.8802.1.1.2.1.4.1.1", out lldpRemTblXml) && !string.IsNullOrEmpty(lldpRemTblXml))
            {
                using (var table = JsonConvert.DeserializeObject<DataTable>(lldpRemTblXml))
                {
                    if (table.Rows.Count != 0)
                    {
                        result.Rems = new List<LldpRem>();
                        foreach (DataRow row in table.Rows)
                        {
                            result.Rems.Add(new LldpRem
                            {
                                BaseKey = row["0"] as string,
                                LldpRemTimeMark = row["1"] as string,
                                LldpRemLocalPortNum = row["2"] as string,
                                LldpRemIndex = row["3"] as string,
                                LldpRemChassisIdSubtype = row["4"] as string,
                                LldpRemChassisId = row["5"] as string,
                                LldpRemPortIdSubtype = row["6"] as string,
                                LldpRemPortId = row["7"] as string,
                                lldpRemPortDesc = row["8"] as string
                            });
                        }
                    }
                }
            }

            string lldpRemManAddrTblXml;
            if (map.TryGetValue("1.0.8802.1.1.2.1.4.2.1", out lldpRemManAddrTblXml) && !string.IsNullOrEmpty(lldpRemManAddrTblXml))
            {
                using (var table = JsonConvert.DeserializeObject<DataTable>(lldpRemManAddrTblXml))
                {
                    if (table.Rows.Count != 0)
                    {
                        result.AddressCalcInfo = new List<LldpRemManAddrCalculatedInfo>();
                        foreach (DataRow row in table.Rows)
                        {
                            var parts = (row["0"] as string).Split('.');
                            // More than seven parts means the first three and the last four never
                            // overlap; shorter rows are skipped.
                            if (parts.Length > 7)
                                result.AddressCalcInfo.Add(new LldpRemManAddrCalculatedInfo
                                {
                                    CalculatedKey = string.Join(".", parts.Take(3)),
                                    CalculatedIP = string.Join(".", parts.Skip(parts.Length - 4))
                                });
                        }
                    }
                }
            }

            return result;
        }
    }
}
