/*
 * Pairs a named attribute with SNMP data held as a DataTable.
 */
using System.Data;

namespace NDEngine.Output
{
    public class SNMPInfo
    {
        public string attributeName { get; set; }
        public DataTable content { get; set; }
    }
}
