/*
 * Orders nodes for the Dijkstra queue in ShortestPathAlgorithm3: a node with a smaller current
 * distance comes first. Distances are read live from the owning algorithm. A node's position
 * therefore depends on a value that can change while the node sits in the queue, and the algorithm
 * has to account for this whenever it updates a distance.
 */
using ikvm.@internal;
using IKVM.Attributes;

using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	[SourceFile(null)][EnclosingMethod("com.soldetro.common.ShortestPathAlgorithm3", null, null)][InnerClass(null, default(Modifiers))]
	internal class NodeDistanceComparer : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeDistanceComparer(ShortestPathAlgorithm3 algorithm)
		{
			this.owner = algorithm;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			TSNode firstNode = (TSNode)first;
			TSNode secondNode = (TSNode)second;
			// DistanceOf returns int.MaxValue for a node with no distance yet, so unreached nodes
			// sort after every reached one.
			int firstDistance = ShortestPathAlgorithm3.DistanceOf(this.owner, firstNode);
			int secondDistance = ShortestPathAlgorithm3.DistanceOf(this.owner, secondNode);
			if (firstDistance < secondDistance)
			{
				return -1;
			} 
			if (firstDistance > secondDistance)
			{
				return 1;
			} 
			// Ties on distance fall back to node ID. The comparer returns 0 only when the IDs also
			// match, so a sorted set does not treat two different nodes at the same distance as
			// the same entry.
			if (firstNode.getID() < secondNode.getID())
			{
				return -1;
			} 
			if (firstNode.getID() > secondNode.getID())
			{
				return 1;
			} 
			return 0;
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}

		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal ShortestPathAlgorithm3 owner;
	}
}
