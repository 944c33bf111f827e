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
		/// Walks up the in edges from node looking for ancestor. Through an intergraph node it
		/// follows both end nodes' owner graphs of the edge's member instead of the plain parent.
		/// </summary>
		private bool HasAncestor(TSChildGraphForestNode node, TSChildGraphForestNode ancestor)
		{
			TSChildGraphForestEdge tSChildGraphForestEdge = (TSChildGraphForestEdge)node.inEdge();
			if (tSChildGraphForestEdge == null)
			{
				return false;
			}
			bool found = false;
			TSChildGraphForestNode tSChildGraphForestNode = (TSChildGraphForestNode)tSChildGraphForestEdge.getSourceNode();
			if (tSChildGraphForestNode == ancestor)
			{
				found = true;
			}
			else if (tSChildGraphForestNode.getGraph() != null && tSChildGraphForestNode.getGraph().isIntergraph())
			{
				// Under an intergraph the member is cast to an edge, so members here must be
				// edges.
				TSEdge tSEdge = (TSEdge)tSChildGraphForestEdge.getGraphMember();
				if (tSEdge.getSourceNode().getOwnerGraph() != null && tSEdge.getSourceNode().getOwnerGraph().getChildGraphForestNode() != null)
				{
					found = HasAncestor(tSEdge.getSourceNode().getOwnerGraph().getChildGraphForestNode(), ancestor);
				}
				if (!found && tSEdge.getTargetNode().getOwnerGraph() != null && tSEdge.getTargetNode().getOwnerGraph().getChildGraphForestNode() != null)
				{
					found = HasAncestor(tSEdge.getTargetNode().getOwnerGraph().getChildGraphForestNode(), ancestor);
				}
			}
			else
			{
				found = HasAncestor(tSChildGraphForestNode, ancestor);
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
			TSChildGraphForestNode tSChildGraphForestNode = (TSChildGraphForestNode)getSourceNode();
			TSChildGraphForestNode tSChildGraphForestNode2 = (TSChildGraphForestNode)getTargetNode();
			// Connects only if the target has no parent yet, is not the source and is not already
			// above the source; otherwise the edge stays disconnected and the forest stays
			// acyclic.
			if (tSChildGraphForestNode2.inDegree() <= 0 && tSChildGraphForestNode != tSChildGraphForestNode2 && !HasAncestor(tSChildGraphForestNode, tSChildGraphForestNode2))
			{
				base.connect();
			}
		}

		public virtual bool hasExpandedNodeExtension()
		{
			return false;
		}

		/// <summary>
		/// The member's back link is cleared only when it still points here, so a newer edge
		/// assigned to the member is kept.
		/// </summary>
		protected internal override void onDiscard(PrinoVanObject tsgo)
		{
			if (getGraphMember() != null)
			{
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
