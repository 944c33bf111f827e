/*
 * Finds the strongly connected components of the input graph in two depth-first passes. The first
 * pass follows out-edges from every unvisited node and records each node when it finishes. The
 * second walks that record backwards and, from each node not yet visited, collects everything
 * reachable over in-edges into one component. Both passes share the visited set, which is cleared
 * between them. Compute wraps the component list in a GroupIndexMap as the output, so a node's
 * component index is its component's position in that list.
 */
using com.soldetro.graph;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    public class StronglyConnectedComponents : GraphOwnerBase
    {
        private List finishOrder;
        private Set visited;
        private List components;
        private List currentComponent;

        public StronglyConnectedComponents()
        {
        }

        /// <summary>
        /// Recursive: call depth grows with the longest chain of newly reached nodes.
        /// </summary>
        private void VisitForward(TSNode node)
        {
            visited.add(node);
            Iterator iterator = node.outEdges().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                TSNode target = ((TSEdge)iterator.next()).getTargetNode();
                if (!visited.contains(target))
                {
                    VisitForward(target);
                }
            }

            // A node is appended only after everything reachable from it has finished, which makes
            // the reverse order start the second pass inside a component that no unvisited
            // component can reach over in-edges.
            finishOrder.add(node);
        }

        private void CollectBackward(TSNode node)
        {
            visited.add(node);
            // The caller must set currentComponent before this call; every node reached joins it.
            currentComponent.add(node);
            Iterator iterator = node.inEdges().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                TSNode source = ((TSEdge)iterator.next()).getSourceNode();
                // Nodes already visited belong to earlier components and end the backward walk.
                if (!visited.contains(source))
                {
                    CollectBackward(source);
                }
            }
        }

        private void VisitAllNodes()
        {
            Iterator iterator = GetGraph().nodes().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                TSNode node = (TSNode)iterator.next();
                if (!visited.contains(node))
                {
                    VisitForward(node);
                }
            }
        }

        private void CollectComponents()
        {
            // Example: edges a→b, b→a, b→c give finishOrder [c,b,a]; walking back from a yields
            // [a,b], then [c], so a and b map to 0 and c to 1.
            int index = finishOrder.size() - 1;
            while (true)
            {
                if (index < 0)
                {
                    break;
                }

                TSNode node = (TSNode)finishOrder.get(index);
                if (!visited.contains(node))
                {
                    this.currentComponent = new TSArrayList();
                    CollectBackward(node);
                    this.components.add(this.currentComponent);
                }

                index += -1;
            }
        }

        protected internal override void Compute()
        {
            finishOrder = new TSArrayList(GetGraph().numberOfNodes());
            visited = new NodeSet(GetGraph().numberOfNodes());
            VisitAllNodes();
            components = new NodeList();
            // Cleared so the backward pass starts with no node marked.
            visited.clear();
            CollectComponents();
            GroupIndexMap result = new GroupIndexMap();
            // SetGroups also builds the node-to-component index.
            result.SetGroups(components);
            ((AlgorithmBase)this).SetOutput(result);
        }
    }
}
