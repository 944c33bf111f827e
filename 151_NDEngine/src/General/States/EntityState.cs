/*
 * An SNMP table state that requests the same two tables whatever the node is. It asks for columns
 * 1 through 13 of the first table and column 2 of the second, each keyed by its table OID.
 */
using NDCliClient;
using NDEngine.SNMP;
using System.Collections.Generic;
using System.Data;

namespace NDEngine.General.States
{
    public class EntityState : SNMPTableInfoBaseState
    {
        public override string DisplayText => "Entity: Running SNMP...";

        public override string Name => "EntitySnmp";

        public override Dictionary<string, SnmpTblCommandsParams> GetCommands(DiscoveryNode node)
        {
            Dictionary<string, SnmpTblCommandsParams> result = new Dictionary<string, SnmpTblCommandsParams>();
            result.Add("1.3.6.1.2.1.47.1.1.1.1", new SnmpTblCommandsParams("1.3.6.1.2.1.47.1.1.1.1", new int[]{1,2,3,4,5,6,7,8,9,10,11,12,13}, null));
            result.Add("1.3.6.1.2.1.47.1.3.2.1", new SnmpTblCommandsParams("1.3.6.1.2.1.47.1.3.2.1", new int[]{2}, null));

            return result;
        }
    }
}
