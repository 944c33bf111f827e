/*
 * A forest node that stands for one graph; it holds that graph, and the graph holds this node as
 * its child-graph-forest node. The manager is read through the forest graph that owns this node.
 * Discarding the node clears the graph's link only if the graph still points here.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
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
	public class TSChildGraphForestNode : TSNode
	{
		private const long serialVersionUID = 363360303407114073L;

		/// <summary>
		/// The graph this node stands for; set to null by initGraphObject and onDiscard.
		/// </summary>
		private PrinoVan graph;

		public static void EnsureInitialized()
		{
		}

		public virtual PrinoVan getGraph()
		{
			return graph;
		}

		public TSChildGraphForestNode()
		{
			GC.KeepAlive(this);
		}

		public virtual void setGraph(PrinoVan tsg)
		{
			graph = tsg;
		}

		protected internal override void initGraphObject()
		{
			base.initGraphObject();
			graph = null;
		}

		public override PrinoVanManager getOwnerGraphManager()
		{
			PrinoVan ownerGraph = getOwnerGraph();
			if (ownerGraph != null)
			{
				return ownerGraph.getOwnerGraphManager();
			}
			return null;
		}

		protected internal override void onDiscard(PrinoVanObject tsgo)
		{
			if (getGraph() != null)
			{
				// Avoids clearing a graph that has since been given a different forest node.
				if (getGraph().getChildGraphForestNode() == this)
				{
					getGraph().setChildGraphForestNode(null);
				}
				setGraph(null);
			}
			base.onDiscard(tsgo);
		}

		[HideFromJava]
		static TSChildGraphForestNode()
		{
			TSNode.InitializeStatics3();
		}

		[HideFromJava]
		protected TSChildGraphForestNode(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
