/*
 * A subnet given by address and mask, with the endpoints found in it. Each endpoint holds a node
 * id, a main address and a connecting address with its mask.
 */
using System.Collections.Generic;
namespace NDEngine.Output
{
    public class SubnetEndPoint
    {
        public int NodeId { get; set; }
        public string MainAddress { get; set; }
        public string ConnectingAddressWithMask { get; set; }
    }

    public class Subnet
    {
        public string Address { get; set; }
        public string Mask { get; set; }
        public IEnumerable<SubnetEndPoint> EndPoints { get; set; }
    }
}
