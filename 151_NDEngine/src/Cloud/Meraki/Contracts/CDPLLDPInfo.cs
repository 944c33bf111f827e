/*
 * Data shapes for a neighbor-discovery response. A source MAC sits beside a map from a port key to
 * a node. Each node holds optional CDP and LLDP neighbor details: the remote device name, its
 * address and the remote port.
 */
using System.Collections.Generic;

namespace NDEngine.Cloud.Meraki.Contracts
{
    public class CDPLLDPInfo
    {
        public Dictionary<string, CDPLLDPNode> ports { get; set; }
        public string sourceMac { get; set; }
    }
    public class CDPLLDPNode
    {
        public Cdp cdp { get; set; }
        public Lldp lldp { get; set; }

    }
    public class Cdp
    {
        public string sourcePort { get; set; }
        public string deviceId { get; set; }
        public string address { get; set; }
        public string portId { get; set; }
    }

    public class Lldp
    {
        public string sourcePort { get; set; }
        public string systemName { get; set; }
        public string managementAddress { get; set; }
        public string portId { get; set; }
    }
}
