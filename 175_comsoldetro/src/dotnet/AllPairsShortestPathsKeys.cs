/*
 * Holds the key strings for all-pairs shortest path options and results; each key names the
 * operation, the kind of object the value is stored against, and the value, and the last two are
 * stored per node pair.
 */
using System;
namespace com.soldetro.dotnet
{
    public class AllPairsShortestPathsKeys : java.lang.Object
    {
        public const string AllPairsGraphUndirectedKey = "allPairsShortestPaths:graph:undirected";
        public const string AllPairsEdgeUndirectedKey = "allPairsShortestPaths:edge:undirected";
        public const string AllPairsNodeCostKey = "allPairsShortestPaths:node:cost";
        public const string AllPairsEdgeCostKey = "allPairsShortestPaths:edge:cost";
        public const string AllPairsLastEdgeKey = "allPairsShortestPaths:(TSNode,TSNode):lastEdge";
        public const string AllPairsTotalCostKey = "allPairsShortestPaths:(TSNode,TSNode):totalCost";

        public AllPairsShortestPathsKeys()
        {
        }
    }
}
