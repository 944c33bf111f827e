/*
 * Holds the key strings for topological sort values: a per-node order number, and the node list
 * and acyclic flag stored for the whole run.
 */
using System;
namespace com.soldetro.dotnet
{
    public class TopologicalSortKeys : java.lang.Object
    {
        public const string OrderNumberKey = "topologicalSort:node:orderNumber";
        public const string NodeListKey = "topologicalSort:none:nodeList";
        public const string AcyclicKey = "topologicalSort:none:acyclic";

        public TopologicalSortKeys()
        {
        }
    }
}
