/*
 * Links the forest node of an owner graph to the forest node of a child graph, and remembers which
 * graph member the link stands for. connect joins the tree only when the target has no parent, the
 * ends differ and the target is not already above the source. onDiscard drops the member's pointer
 * back to this edge before the base class cleans up.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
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
	public class TSChildGraphForestEdge : TSTreeEdge
	{
		/// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;): calling it runs the static constructor.</summary>
		public static void __n3f1040d18b54b1c2cd1e4b5e() { }

		private const long serialVersionUID = -8831327312047284724L;

		/// <summary>
		/// The graph member whose child graph this edge represents; set to null by initGraphObject
		/// and onDiscard.
		/// </summary>
		private PrinoVanMember graphMember;

		public static void EnsureInitialized3()
		{
		}

		public virtual PrinoVanMember getGraphMember()
		{
			return graphMember;
		}

		public TSChildGraphForestEdge()
		{
			GC.KeepAlive(this);
		}

		public virtual void setGraphMember(PrinoVanMember tsgm)
		{
			graphMember = tsgm;
		}

		/// <summary>
		/// Climbs from node toward the root looking for ancestor, and returns false at a node with
		/// no in-edge. When the parent forest node belongs to an intergraph, the climb branches to
		/// the forest nodes of the graphs that own the member edge's source and target, and
		/// succeeds if either branch does.
		/// </summary>
		private bool HasAncestor(TSChildGraphForestNode node, TSChildGraphForestNode ancestor)
		{
			TSChildGraphForestEdge inEdge = (TSChildGraphForestEdge)node.inEdge();
			if (inEdge == null)
			{
				return false;
			}
			bool found = false;
			TSChildGraphForestNode parent = (TSChildGraphForestNode)inEdge.getSourceNode();
			if (parent == ancestor)
			{
				found = true;
			}
			else if (parent.getGraph() != null && parent.getGraph().isIntergraph())
			{
				// The member behind this in-edge is cast to TSEdge, so it has to be an edge here.
				TSEdge memberEdge = (TSEdge)inEdge.getGraphMember();
				if (memberEdge.getSourceNode().getOwnerGraph() != null && memberEdge.getSourceNode().getOwnerGraph().getChildGraphForestNode() != null)
				{
					found = HasAncestor(memberEdge.getSourceNode().getOwnerGraph().getChildGraphForestNode(), ancestor);
				}
				if (!found && memberEdge.getTargetNode().getOwnerGraph() != null && memberEdge.getTargetNode().getOwnerGraph().getChildGraphForestNode() != null)
				{
					found = HasAncestor(memberEdge.getTargetNode().getOwnerGraph().getChildGraphForestNode(), ancestor);
				}
			}
			else
			{
				found = HasAncestor(parent, ancestor);
			}
			return found;
		}

		protected internal override void initGraphObject()
		{
			base.initGraphObject();
			graphMember = null;
		}

		public override PrinoVanManager getOwnerGraphManager()
		{
			if (getOwnerGraph() != null)
			{
				return getOwnerGraph().getOwnerGraphManager();
			}
			return null;
		}

		protected internal override void connect()
		{
			TSChildGraphForestNode source = (TSChildGraphForestNode)getSourceNode();
			TSChildGraphForestNode target = (TSChildGraphForestNode)getTargetNode();
			// Example: if target T is already an ancestor of source S, then HasAncestor(S, T) is
			// true and the edge stays unconnected; otherwise the base class runs its own root
			// checks.
			if (target.inDegree() <= 0 && source != target && !HasAncestor(source, target))
			{
				base.connect();
			}
		}

		public virtual bool hasExpandedNodeExtension()
		{
			return false;
		}

		protected internal override void onDiscard(PrinoVanObject tsgo)
		{
			if (getGraphMember() != null)
			{
				// The member's link is cleared only if it still points at this edge, since it may
				// hold a newer one.
				if (getGraphMember().getChildGraphForestEdge() == this)
				{
					getGraphMember().setChildGraphForestEdge(null);
				}
				setGraphMember(null);
			}
			base.onDiscard(tsgo);
		}

		[HideFromJava]
		static TSChildGraphForestEdge()
		{
			TSTreeEdge.EnsureInitialized();
		}

		[HideFromJava]
		protected TSChildGraphForestEdge(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
