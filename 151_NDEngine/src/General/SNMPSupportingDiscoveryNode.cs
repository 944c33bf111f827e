/*
 * Sets out what a discovery node queried over SNMP must provide: credentials and an IP address for
 * the query. It also needs three handlers for the results, which arrive as DataTables keyed by
 * table command parameters or as per-command responses.
 */
using System.Collections.Generic;
using NDEngine.Models;
using System.Net;
using System.Data;

namespace NDEngine.General
{
    public abstract class SNMPSupportingDiscoveryNode : DiscoveryNode
    {
        public abstract SnmpCredentialModel GetCurrentSnmpCredentialModel();

        public abstract IPAddress IPForSnmp { get; }

        public abstract void HandleSNMPResult(Dictionary<string, SnmpTblCommandsParams> commandsDictionary, AsyncResult asyncResult, Dictionary<SnmpTblCommandsParams, DataTable> result);
        public abstract void HandleSNMPResponse(Dictionary<CSAWrapper.Cli.SNMPCommand, string> dic, Dictionary<string, object> result);
        public abstract void HandleSNMPResults(Dictionary<CSAWrapper.Cli.SNMPCommand, SnmpTblCommandsParams> commandsDictionary, Dictionary<SnmpTblCommandsParams, DataTable> result);
    }
}
