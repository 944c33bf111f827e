/*
 * Carries the inputs of a shortest-path run on one graph: a start node, whether every edge counts
 * as undirected, an integer value per edge and a set of flagged edges. ShortestPathAlgorithm3
 * reads these in Setup, where a flagged edge is treated as undirected and an edge's value becomes
 * its cost. When a graph is given, the collections are sized from its edge count.
 */
using ikvm.@internal;
using IKVM.Attributes;

using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class PathSettings : AbstractGraphObject
	{
		internal override bool IsUndirected()
		{
			return !this.directed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool GetEdgeFlag(TSEdge tse)
		{
			return this.flaggedEdges.contains(tse);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetEdgeValue(TSEdge tse)
		{
			java.lang.Integer integer = (java.lang.Integer)this.edgeValues.get(tse);
			if (integer != null)
			{
				return integer.intValue();
			} 
			// An edge that was never given a value costs 1, so with no values set every path
			// length is a count of edges.
			return 1;
		}

		internal override TSNode GetStartNode()
		{
			return this.startNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeMaps()
		{
			// Edges start out directed; SetUndirected(true) switches the whole graph to
			// undirected.
			this.directed = true;
			PrinoVan prinoVan = this.GetGraph();
			if (prinoVan != null)
			{
				this.edgeValues = new util.TSHashMap(prinoVan.numberOfEdges());
				ObjectHashSet.InitializeClass();
				this.flaggedEdges = new ObjectHashSet(prinoVan.numberOfEdges());
				return;
			}
			this.edgeValues = new util.TSHashMap();
			this.flaggedEdges = new ObjectHashSet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathSettings(PrinoVan prinovan) : base(prinovan)
		{
			this.InitializeMaps();
		}

		internal override bool HasUndirected()
		{
			return true;
		}

		internal override void SetUndirected(bool b)
		{
			this.directed = !b;
		}

		internal override bool HasStartNode()
		{
			return true;
		}

		internal override void SetStartNode(TSNode tsn)
		{
			this.startNode = tsn;
		}

		internal override bool HasEdgeValue()
		{
			return true;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeValue(TSEdge tse, int i)
		{
			this.edgeValues.put(tse, new java.lang.Integer(i));
		}

		internal override bool HasEdgeFlag()
		{
			return true;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeFlag(TSEdge tse, bool b)
		{
			// True adds the edge to the flagged set and false removes it, so repeated calls leave
			// at most one entry per edge.
			int num = b ? 1 : 0;
			if (num != 0)
			{
				this.flaggedEdges.add(tse);
				return;
			}
			this.flaggedEdges.remove(tse);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			// Produces two tab-indented lines: "\tundirected = false" (or true), a line break,
			// then "\tstart node = " followed by the start node's text, or nothing if no start
			// node is set.
			string text;
			if (this.startNode != null)
			{
				text = this.startNode.getText();
			}
			else
			{
				text = "";
			}
			return new java.lang.StringBuilder().append("\tundirected = ").append(!this.directed).append(TSSystem.eol).append("\tstart node = ").append(text).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws("java.lang.Throwable")]
		protected internal override void ReleaseResources()
		{
			// Empties both per-edge collections before the base class releases its own resources.
			if (this.edgeValues != null)
			{
				this.edgeValues.clear();
			}
			if (this.flaggedEdges != null)
			{
				this.flaggedEdges.clear();
			}
			base.ReleaseResources();
		}

		/// <summary>
		/// Stored inverted: true means directed, and IsUndirected returns the negation.
		/// </summary>
		private bool directed;

		private TSNode startNode;

		private java.util.Map edgeValues;

		private java.util.Set flaggedEdges;
	}
}
