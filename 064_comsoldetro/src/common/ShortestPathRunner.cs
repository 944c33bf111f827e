/*
 * Finds the nodes reachable from the start of a SearchSettings owner and writes them into a
 * NodeListResult. GetStatus rejects bad input and Prepare empties the list. Compute copies every
 * setting into a new PointToPointSettings, runs ShortestPathAlgorithm2 into a NodeValueStore and
 * appends that store's nodes to the list.
 */
using java.util;
using com.soldetro.graph;
using com.soldetro.licensing;
using com.soldetro.util;
namespace com.soldetro.common{
public class ShortestPathRunner : GraphProcessor {
    public ShortestPathRunner() {
        // The license check runs on construction, before any settings are attached.
        TSILicenseManager.checkLicenseException(TSInternalFeatures.BASE);
    }

    /// <summary>
    /// Returns 0 or the first problem: 1 no owner, 3 no parent owner, 8 no start, 5 start not an
    /// owned node of the graph, 11 a negative level other than -1, 17 a negative edge value or else
    /// a negative node value.
    /// </summary>
    protected internal override int GetStatus() {
        int i = 0;
        if (GetOwner() == null) {
            i = 1;
        } else if (GetParentOwner() == null) {
            i = 3;
        } else {
            SearchSettings searchSettings = (SearchSettings) GetOwner();
            if (searchSettings.GetStartNode() == null) {
                i = 8;
            } else if (searchSettings.GetStartNode().getOwnerGraph() != searchSettings.GetGraph() || !searchSettings.GetStartNode().isOwned()) {
                i = 5;
            } else if (searchSettings.GetLevel() < 0 && searchSettings.GetLevel() != -1) {
                i = 11;
            } else {
                Iterator it = searchSettings.GetGraph().edges().iterator();
                while (it.hasNext()) {
                    // The loop stops once a code is set, so the first negative value ends the scan
                    // and the node loop is skipped.
                    if (!it.hasNext() || i != 0) {
                        break;
                    }
                    TSEdge edge = (TSEdge) it.next();
                    if (searchSettings.GetEdgeValue(edge) < 0) {
                        i = 17;
                    }
                }
                Iterator it2 = searchSettings.GetGraph().nodes().iterator();
                while (it2.hasNext()) {
                    if (!it2.hasNext() || i != 0) {
                        break;
                    }
                    TSNode node = (TSNode) it2.next();
                    if (searchSettings.GetNodeValue(node) < 0) {
                        i = 17;
                    }
                }
            }
        }
        return i;
    }

    protected internal override void Prepare() {
        ((NodeListResult) GetParentOwner()).GetNodeList().clear();
    }

    protected internal override int Compute() {
        SearchSettings searchSettings = (SearchSettings) GetOwner();
        PrinoVan graph = searchSettings.GetGraph();
        // The copy gets no finish node; start, level, direction, reversed flag and all node and
        // edge values carry over.
        PointToPointSettings pointSettings = new PointToPointSettings(graph);
        NodeValueStore nodeStore = new NodeValueStore();
        Iterator it = graph.nodes().iterator();
        while (it.hasNext()) {
            TSNode node = (TSNode) it.next();
            pointSettings.SetNodeValue(node, searchSettings.GetNodeValue(node));
        }
        Iterator it2 = graph.edges().iterator();
        while (it2.hasNext()) {
            TSEdge edge = (TSEdge) it2.next();
            pointSettings.SetEdgeValue(edge, searchSettings.GetEdgeValue(edge));
            pointSettings.SetEdgeFlag(edge, searchSettings.GetEdgeFlag(edge));
        }
        pointSettings.SetStartNode(searchSettings.GetStartNode());
        pointSettings.SetLevel(searchSettings.GetLevel());
        pointSettings.SetUndirected(searchSettings.IsUndirected());
        pointSettings.SetReversed(searchSettings.IsReversed());
        ShortestPathAlgorithm2 algorithm = new ShortestPathAlgorithm2();
        algorithm.SetOwner(pointSettings);
        algorithm.SetParentOwner(nodeStore);
        int returnCode = algorithm.Run();
        ((NodeListResult) GetParentOwner()).GetNodeList().addAll(nodeStore.GetNodes());
        return returnCode;
    }

    protected internal override void Finish() {
    }
}
}
