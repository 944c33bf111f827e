/*
 * Holds the discovered links, each a ConnectivityNode.
 */
using System.Collections.Generic;

namespace NDEngine.Output
{
    public class Connectivity
    {
        public IEnumerable<ConnectivityNode> Links { get; set; }
    }
}
