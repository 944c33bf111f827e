/*
 * Maintains a forest that mirrors how graphs nest: each graph gets a TSChildGraphForestNode, and
 * each graph member that has a child graph gets a TSChildGraphForestEdge from its owner graph's
 * forest node to the child graph's forest node. The actOn* methods are callbacks that keep the
 * forest in step as members and graphs are inserted, removed, discarded or given a child graph.
 * Forest nodes are created lazily through addChildGraphForestNode, and
 * TSChildGraphForestEdge.connect refuses links that would give a node a second parent or a cycle.
 * FindCommonAncestor borrows the nodes' visited flags and clears them before it returns.
 */
using System.Runtime.CompilerServices;
using com.soldetro.common;
using com.soldetro.graph;
using com.soldetro.util;
using com.soldetro.util.events;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace com.soldetro.graph
{
	[SourceFile(null)]
	[Serializable]
	public class TSChildGraphForest : TSTreeGraph
	{
		/// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;): calling it runs the static constructor.</summary>
		public static void __n3f1040d18b54b1c2cd1e4b5e() { }

		private const long serialVersionUID = -2269494343655238894L;

		public static void EnsureInitialized2()
		{
		}

		/// <summary>
		/// Discarding the forest edge also drops the member's pointer to it, through the edge's
		/// onDiscard.
		/// </summary>
		public virtual void actOnDiscardGraphMember(PrinoVanMember tsgm)
		{
			TSChildGraphForestEdge childGraphForestEdge = tsgm.getChildGraphForestEdge();
			if (childGraphForestEdge != null)
			{
				discard(childGraphForestEdge);
			}
		}

		public virtual void actOnInsertGraphMember(PrinoVanMember tsgm)
		{
			if (tsgm != null)
			{
				TSChildGraphForestEdge forestEdge = tsgm.getChildGraphForestEdge();
				if (forestEdge != null)
				{
					// The owner graph may not have a forest node yet; one is created so the edge
					// has a source before it is inserted.
					TSChildGraphForestNode ownerGraphNode = tsgm.getOwnerGraph().getChildGraphForestNode();
					if (ownerGraphNode == null)
					{
						ownerGraphNode = addChildGraphForestNode(tsgm.getOwnerGraph());
					}
					// The edge is pointed at the owner graph's current forest node before it is
					// inserted again.
					forestEdge.setSourceNode(ownerGraphNode);
					insert(forestEdge);
				}
			}
		}

		public virtual void actOnRemoveGraphMember(PrinoVanMember tsgm)
		{
			if (tsgm != null)
			{
				TSChildGraphForestEdge childGraphForestEdge = tsgm.getChildGraphForestEdge();
				// Only edges held by this forest are handled. The edge is removed rather than
				// discarded, so actOnInsertGraphMember can attach it again, and its source is
				// cleared.
				if (childGraphForestEdge != null && childGraphForestEdge.getOwner() == this)
				{
					if (childGraphForestEdge.isOwned())
					{
						remove(childGraphForestEdge);
					}
					childGraphForestEdge.setSourceNode(null);
				}
			}
		}

		/// <summary>
		/// True when graph is container or lies inside it: it climbs from a graph to its parent
		/// member and then to that member's owner graph, and stops at a match or at a graph with no
		/// parent.
		/// </summary>
		private bool IsWithinGraph(PrinoVan graph, PrinoVan container)
		{
			return graph == container || (graph != null && graph.getParent() != null && IsWithinGraph(graph.getParent().getOwnerGraph(), container));
		}

		protected internal virtual TSChildGraphForestEdge addChildGraphForestEdge(PrinoVanMember tsgm, TSChildGraphForestNode tscgfn1, TSChildGraphForestNode tscgfn2)
		{
			// newEdge is overridden below to return a TSChildGraphForestEdge, so this cast holds.
			TSChildGraphForestEdge edge = (TSChildGraphForestEdge)newEdge();
			edge.setGraphMember(tsgm);
			// The member and the edge point at each other; the edge's onDiscard undoes this link.
			tsgm.setChildGraphForestEdge(edge);
			edge.setSourceNode(tscgfn1);
			edge.setTargetNode(tscgfn2);
			insert(edge);
			return edge;
		}

		protected internal virtual TSChildGraphForestNode addChildGraphForestNode(PrinoVan tsg)
		{
			TSChildGraphForestNode node = (TSChildGraphForestNode)newNode();
			node.setGraph(tsg);
			// The graph and the node point at each other; the node's onDiscard undoes this link.
			tsg.setChildGraphForestNode(node);
			insert(node);
			return node;
		}

		protected internal override TSEdge newEdge()
		{
			return new TSChildGraphForestEdge();
		}

		protected internal override TSNode newNode()
		{
			return new TSChildGraphForestNode();
		}

		public TSChildGraphForest()
		{
			GC.KeepAlive(this);
		}

		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void finalize()
		{
			base.finalize();
		}

		protected internal override TSEdge newEdge(int i)
		{
			return new TSChildGraphForestEdge();
		}

		protected internal override TSNode newNode(int i)
		{
			return new TSChildGraphForestNode();
		}

		public virtual void actOnSetChildGraph(PrinoVanMember tsgm, PrinoVan tsg)
		{
			// Skipped when the member's owner graph is tsg itself or nested inside tsg, because an
			// edge from owner to child would then close a loop.
			if (!IsWithinGraph(tsgm.getOwnerGraph(), tsg))
			{
				TSChildGraphForestEdge forestEdge = tsgm.getChildGraphForestEdge();
				TSChildGraphForestNode ownerGraphNode = null;
				TSChildGraphForestNode childGraphNode = null;
				PrinoVan ownerGraph = tsgm.getOwnerGraph();
				if (ownerGraph != null)
				{
					ownerGraphNode = tsgm.getOwnerGraph().getChildGraphForestNode();
					// Forest nodes are created only for graphs of the same manager that owns this
					// forest; a graph from another manager leaves the node null.
					if (ownerGraphNode == null && ownerGraph.getOwnerGraphManager() == getOwner())
					{
						ownerGraphNode = addChildGraphForestNode(ownerGraph);
					}
				}

				if (tsg != null)
				{
					childGraphNode = tsg.getChildGraphForestNode();
					if (childGraphNode == null && tsg.getOwnerGraphManager() == getOwner())
					{
						childGraphNode = addChildGraphForestNode(tsg);
					}
				}

				// If both ends are known, the edge is created or retargeted. If only the owner end
				// is known, any old edge is discarded. If the owner end is unknown, the old edge
				// is discarded only when this forest holds it.
				if (ownerGraphNode != null)
				{
					if (childGraphNode != null)
					{
						if (forestEdge == null)
						{
							addChildGraphForestEdge(tsgm, ownerGraphNode, childGraphNode);
						}
						else
						{
							forestEdge.setTargetNode(childGraphNode);
						}
					}
					else if (forestEdge != null)
					{
						discard(forestEdge);
					}
				}
				else if (forestEdge != null && forestEdge.getOwner() == this)
				{
					discard(forestEdge);
				}
			}
		}

		public virtual void actOnInsertGraph(PrinoVan tsg)
		{
			if (tsg != null)
			{
				TSChildGraphForestNode childGraphForestNode = tsg.getChildGraphForestNode();
				if (childGraphForestNode != null)
				{
					insert(childGraphForestNode);
					// The edges are copied into a separate list first, so the loop does not walk
					// the node's own edge collection while insert works on it.
					ObjectLinkedList objectList = new ObjectLinkedList();
					((java.util.List)objectList).addAll(childGraphForestNode.disconnectedEdges());
					Iterator iterator = ((java.util.List)objectList).iterator();
					while (iterator.hasNext())
					{
						TSChildGraphForestEdge edge = (TSChildGraphForestEdge)iterator.next();
						// Only edges leaving this graph's node, which lead to its child graphs,
						// are inserted again here.
						if (edge.getSourceNode() == childGraphForestNode)
						{
							insert(edge);
						}
					}
				}
			}
		}

		public virtual void actOnRemoveGraph(PrinoVan tsg)
		{
			if (tsg != null)
			{
				TSChildGraphForestNode childGraphForestNode = tsg.getChildGraphForestNode();
				if (childGraphForestNode != null)
				{
					// Out-edges are copied into a TSVector because remove changes the node's edge
					// list during the loop.
					TSVector outEdges = new TSVector(childGraphForestNode.outEdges());
					Iterator iterator = ((java.util.List)outEdges).iterator();
					while (iterator.hasNext())
					{
						TSEdge edge = (TSEdge)iterator.next();
						if (edge.isOwned())
						{
							remove(edge);
						}
					}
					if (childGraphForestNode.isOwned())
					{
						remove(childGraphForestNode);
					}
				}
			}
		}

		public virtual void actOnDiscardGraph(PrinoVan tsg)
		{
			// Only graphs of this forest's manager that already have a forest node are handled.
			if (tsg != null && tsg.getOwnerGraphManager() == getOwnerGraphManager() && tsg.getChildGraphForestNode() != null)
			{
				discard(tsg.getChildGraphForestNode());
			}
		}

		/// <summary>
		/// Returns the nearest node that is an ancestor-or-self of both arguments, or null if
		/// either is null or they lie in different trees; this assumes all visited flags start
		/// false. Example: with R -&gt; A -&gt; B and R -&gt; C, passing B and C marks B, A and R,
		/// then climbs from C to R, finds R marked and returns it.
		/// </summary>
		internal virtual TSChildGraphForestNode FindCommonAncestor(TSChildGraphForestNode first, TSChildGraphForestNode second)
		{
			TSChildGraphForestNode ancestor = null;
			if (first == second)
			{
				return first;
			}
			if (first != null && second != null)
			{
				TSChildGraphForestNode current = first;
				current.setVisited(true);
				while (!current.isRoot())
				{
					current = (TSChildGraphForestNode)current.inEdge().getSourceNode();
					current.setVisited(true);
				}
				current = second;
				if (current.isVisited())
				{
					ancestor = current;
				}
				while (ancestor == null && !current.isRoot())
				{
					current = (TSChildGraphForestNode)current.inEdge().getSourceNode();
					if (current.isVisited())
					{
						ancestor = current;
					}
				}
				// Clears the flags set by the first walk; nodes on the second path were never
				// marked.
				current = first;
				current.setVisited(false);
				while (!current.isRoot())
				{
					current = (TSChildGraphForestNode)current.inEdge().getSourceNode();
					current.setVisited(false);
				}
			}
			return ancestor;
		}

		public override bool fireEvent(TSEvent tse, bool b)
		{
			// Returns false and passes the event to no listener.
			return false;
		}

		[HideFromJava]
		static TSChildGraphForest()
		{
			TSTreeGraph.EnsureInitialized();
		}

		[HideFromJava]
		protected TSChildGraphForest(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
