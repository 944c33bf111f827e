/*
 * Plain data holders for an SNMP collection request: a target OID, the feature criteria it applies
 * to, named column positions and flags. SystemSNMPCommand adds no members and only distinguishes
 * the type.
 */
using System.Collections.Generic;

namespace CSAWrapper.Cli
{
    public class SNMPColumnInfo
    {
        public string Name { get; set; }
        public int Index { get; set; }
    }

    public class SNMPCommand
    {
        public List<CliFeatureCriteria> FeaturesCriteria { get; set; }
        public string OID { get; set; }
        public string AttributeName { get; set; }
        public List<SNMPColumnInfo> Columns { get; set; }
        public bool IsSingleKey { get; set; }
        public string Context { get; set; }
        public bool IsSingleValue { get; set; }
        public bool IsHEX { get; set; }
    }

    public class SystemSNMPCommand : SNMPCommand
    {
    }
}
