/*
 * Supplies the SNMP table requests for this discovery state as a dictionary from table OID to an
 * SnmpTblCommandsParams built with that same OID and an array of column numbers. GetCommands
 * returns null unless the node's sysObjectID equals one of four exact strings, and otherwise
 * returns seventeen table entries. Several of its keys are the same OIDs that
 * UCSIntermidiateState.Generate looks up in its OID-to-JSON map, and that class reads the stored
 * rows by fixed position.
 */
using NDCliClient;
using NDEngine.CLI;
using System.Collections.Generic;

namespace NDEngine.General
{
    public class UCSInfoState : SNMPTableInfoBaseState
    {
        public override string DisplayText => "Collect UCS Info...";

        public override string Name => "UCSInfoState";

        /// <summary>
        /// A node that is not a Device, or that has a null SysOID, also gets null, because null
        /// equals none of the accepted strings. Each call builds a new dictionary, and
        /// Dictionary.Add throws on a repeated key, so every table OID listed here must be unique.
        /// </summary>
        public override Dictionary<string, SnmpTblCommandsParams> GetCommands(DiscoveryNode node)
        {
            var dev = node as Device;
            if(!ISUCSSysID(dev?.SysOID))
            {
                return null;
            }

            var ret = new Dictionary<string, SnmpTblCommandsParams>();

            // Each entry repeats its OID as both key and constructor argument, so a caller can
            // find a request by the table it queries. Per the inline note, the int array lists the
            // columns to treat as indexes, and column 2 (dn) comes first in every list.
            ret.Add("1.3.6.1.4.1.9.9.719.1.32.1.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.32.1.1"
                , new int[] {
                    2,// dn
                    3,
                    6,
                    11,
                    12,
                    13,
                    14 ,
                    17,
                    19
                } //columns that should be indexes. 
                ));

            // This table and 15.43.1, 15.54.1 and 15.36.1 all request columns 2, 7, 8 and 9.
            // UCSIntermidiateState.LoadCapTableInfo reads the rows stored under these four keys by
            // position 0 to 4. It takes position 1 as dn and positions 2 to 4 as model, revision
            // and vendor, so this column order is tied to that reader.
            ret.Add("1.3.6.1.4.1.9.9.719.1.15.8.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.8.1"
                , new int[] {
                    2,// dn
                    7,
                    8,
                    9  
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.15.7.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.7.1"
                , new int[] {
                    2,// dn
                    3,
                    25,
                    31,
                    32,
                    35
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.9.2.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.9.2.1"
                , new int[] {
                    2,// dn
                    3,
                    32,
                    34,
                    35,
                    36,
                    45,
                    47,
                    49,
                    50
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.15.30.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.30.1"
                , new int[] {
                    2,// dn
                    3,
                    20,
                    23,
                    33
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.15.56.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.56.1"
                , new int[] {
                    2,// dn
                    3,
                    5,
                    6,
                    13
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.15.12.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.12.1"
                , new int[] {
                    2,// dn
                    3,
                    5,
                    6,
                    7,
                    15
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.15.13.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.13.1"
                , new int[] {
                    2,// dn
                    3,
                    5,
                    6,
                    13
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.3.85.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.3.85.1"
                , new int[] {
                    2,// dn
                    3,
                    9,
                    11,
                    21
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.15.70.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.70.1"
                , new int[] {
                    2,// dn
                    3,
                    4,
                    6,
                    7,
                    8,
                    15
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.30.11.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.30.11.1"
                , new int[] {
                    2,// dn
                    3,
                    4,
                    6,
                    7,
                    9,
                    11,
                    12,
                    18,
                    19,
                    24
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.15.43.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.43.1"
                , new int[] {
                    2,// dn
                    7,
                    8,
                    9
                } //columns that should be indexes. 
                ));

            // UCSIntermidiateState reads the rows stored under this key by fixed position.
            // Position 1 is a dn whose parent path is matched, position 4 is a description and
            // position 9 is the value FindSku returns. FindSku uses the table only when it has
            // more than 9 columns.
            ret.Add("1.3.6.1.4.1.9.9.719.1.15.42.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.42.1"
                , new int[] {
                    2,// dn
                    3,
                    4,
                    7,
                    11,
                    12,
                    13,
                    14,
                    17
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.15.54.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.54.1"
                , new int[] {
                    2,// dn
                    7,
                    8,
                    9
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.41.9.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.41.9.1"
                , new int[] {
                    2,// dn
                    3,
                    5,
                    7,
                    8,
                    14,
                    16,
                    21
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.15.36.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.15.36.1"
                , new int[] {
                    2,// dn
                    7,
                    8,
                    9
                } //columns that should be indexes. 
                ));

            ret.Add("1.3.6.1.4.1.9.9.719.1.45.4.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.719.1.45.4.1"
                , new int[] {
                    2,// dn
                    3,
                    4,
                    6,
                    7,
                    11,
                    12,
                    13,
                    14
                } //columns that should be indexes. 
                ));
            // Every OID key and its request are rebuilt on each call, so a caller may change the
            // returned dictionary without affecting later calls.
            return ret;
        }

        /// <summary>
        /// Exact, case-sensitive comparison against four sysObjectID strings. Null, or any other
        /// value, including one with extra trailing arcs, returns false.
        /// </summary>
        private static bool ISUCSSysID(string sysID)
        {
            return
                sysID == "1.3.6.1.4.1.9.12.3.1.3.847"
                ||
                sysID == "1.3.6.1.4.1.9.12.3.1.3.899"
                ||
                sysID == "1.3.6.1.4.1.9.12.3.1.3.1062"
                ||
                sysID == "1.3.6.1.4.1.9.12.3.1.3.1063"
                ;
        }
    }
}
