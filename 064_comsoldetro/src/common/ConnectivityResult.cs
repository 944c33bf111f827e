/*
 * Holds the output of the biconnected-components search, a list of node lists and a list of
 * articulation nodes, and can turn each node list into the list of edges running inside it.
 */
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
    public class ConnectivityResult : DescribedBase
    {
        private java.util.List components;

        private java.util.List articulationNodes;

        public ConnectivityResult()
        {
            components = new TSDList();
            articulationNodes = new TSDList();
        }

        /// <summary>
        /// Returns only the edge lists; the total count is dropped.
        /// </summary>
        public virtual java.util.List GetFilteredComponents()
        {
            return (java.util.List)BuildFilteredPair().getFirstObject();
        }

        public virtual java.util.List GetComponents()
        {
            return components;
        }

        public virtual java.util.List GetArticulationNodes()
        {
            return articulationNodes;
        }

        /// <summary>
        /// Builds a pair of (list of edge lists, Integer total edge count). Each edge is reached
        /// only from its target's in-edges and is kept when its source is also in the component, so
        /// an edge inside a component is counted once. Components with no inner edge are skipped,
        /// such as one-node components without a self-loop, so positions in the result need not
        /// match positions in the component list.
        /// </summary>
        public virtual TSPair BuildFilteredPair()
        {
            TSArrayList edgeLists = new TSArrayList(components.size());
            int edgeCount = 0;
            java.util.Iterator componentIterator = components.iterator();
            while (componentIterator.hasNext())
            {
                java.util.List component = (java.util.List)componentIterator.next();
                // A component that is already a Set serves as its own membership test; otherwise a
                // hash set is built so that contains checks do not scan the list.
                java.util.Set memberSet = component is java.util.Set ? (java.util.Set)component : (java.util.Set)new ObjectHashSet((java.util.Collection)component);
                TSDList internalEdges = new TSDList();
                java.util.Iterator nodeIterator = component.iterator();
                while (nodeIterator.hasNext())
                {
                    TSNode node = (TSNode)nodeIterator.next();
                    java.util.Iterator edgeIterator = node.inEdges().iterator();
                    while (edgeIterator.hasNext())
                    {
                        TSEdge edge = (TSEdge)edgeIterator.next();
                        if (memberSet.contains((object)edge.getSourceNode()))
                        {
                            ((java.util.List)internalEdges).add((object)edge);
                        }
                    }
                }
                if (!((java.util.List)internalEdges).isEmpty())
                {
                    edgeCount += ((java.util.List)internalEdges).size();
                    ((java.util.List)edgeLists).add((object)internalEdges);
                }
            }
            return new TSPair((object)edgeLists, (object)new java.lang.Integer(edgeCount));
        }

        protected internal override string GetDataName()
        {
            // Null lists are reported as zero entries.
            int componentCount = components != null ? components.size() : 0;
            int articulationCount = articulationNodes != null ? articulationNodes.size() : 0;
            return "\tcomponent list has " + componentCount + " components" + TSSystem.eol + "\tarticulation node list has " + articulationCount + " elements";
        }
    }
}
