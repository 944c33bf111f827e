/*
 * Parameters for an SNMP table read: table OID, column numbers, optional per-column value types, a
 * line limit that defaults to -1, and a single-key flag.
 */
using System.Collections.Generic;

namespace NDEngine
{
    public class SnmpTblCommandsParams
    {
        public SnmpTblCommandsParams(string oid, int[] columns, Dictionary<int, SnmpValueType> columnTypesDict = null)
        {
            TblOid = oid;
            Columns = columns;
            ColumnTypesDict = columnTypesDict;
        }

        public string TblOid { get; set; }
        public int[] Columns { get; set; }
        public Dictionary<int, SnmpValueType> ColumnTypesDict { get; set; }

        public int LinesToGet { get; set; } = -1;

        public bool IsSingleKey { get; set; }
    }
}
