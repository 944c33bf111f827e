/*
 * Builds a flow network from a list of paths whose children are segments. Build makes one
 * FlowVertex per flipped segment and registers it in a segment-to-vertex map. It then lets each
 * vertex reconnect its arcs, then links the first segment of every path that has no flipped
 * segment between its neighbors' vertices. Clear releases the vertices and empties both
 * collections so the network can be built again.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.util;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.common
{
	public sealed class FlowNetwork : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private List vertices;

		private Map vertexBySegment;

		/// <summary>
		/// Adds an arc for the segment on both neighbor vertices and makes the start-side arc the
		/// end-side arc's partner; only that one link is set, and the start-side arc keeps reverse
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LinkSegment(EditableSegment segment)
		{
			EditableSegment start = (EditableSegment)segment.GetStartNeighbor();
			EditableSegment end = (EditableSegment)segment.GetEndNeighbor();
			FlowVertex startVertex = this.GetVertex(start);
			FlowVertex endVertex = this.GetVertex(end);
			FlowEdge endArc = endVertex.AddArc(segment);
			FlowEdge startArc = startVertex.AddArc(segment);
			endArc.reverse = startArc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FlowVertex GetVertex(OrientedSegment segment)
		{
			return (FlowVertex)vertexBySegment.get(segment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PutVertex(OrientedSegment segment, FlowVertex vertex)
		{
			vertexBySegment.put(segment, vertex);
		}

		/// <summary>
		/// Sums segment counts over all paths; null gives 0, and paths of 3 and 4 segments give 7.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int CountEdges(List l)
		{
			int count = 0;
			if (l != null)
			{
				Iterator iterator = l.iterator();
				while (iterator.hasNext())
				{
					PathShape item = (PathShape)iterator.next();
					count += item.GetChildren().size();
				}
			}
			return count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlowNetwork()
		{
			vertices = new NodeList();
			vertexBySegment = new TSHashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Build(List l)
		{
			// The map is recreated from the segment count only while it is still empty.
			if (vertexBySegment.isEmpty())
			{
				vertexBySegment = new TSHashMap(CountEdges(l));
			}
			List flippedVertices = new TSArrayList(25);
			List unflippedPaths = new TSArrayList();
			Iterator iterator = l.iterator();
			while (iterator.hasNext())
			{
				PathShape item = (PathShape)iterator.next();
				int hasFlipped = 0;
				Iterator segments = item.GetChildren().iterator();
				while (segments.hasNext())
				{
					EditableSegment item2 = (EditableSegment)segments.next();
					if (item2.IsFlipped())
					{
						FlowVertex vertex = new FlowVertex(item2);
						PutVertex(item2, vertex);
						vertices.add(vertex);
						flippedVertices.add(vertex);
						hasFlipped = 1;
					}
				}
				if (hasFlipped == 0)
				{
					unflippedPaths.add(item);
				}
			}
			// Runs only after every flipped vertex is in the map, since reconnecting looks up
			// neighbor segments' vertices through GetVertex.
			iterator = flippedVertices.iterator();
			while (iterator.hasNext())
			{
				FlowVertex item3 = (FlowVertex)iterator.next();
				item3.UpdateArcs(this);
			}
			iterator = unflippedPaths.iterator();
			while (iterator.hasNext())
			{
				RoutedPath item4 = (RoutedPath)iterator.next();
				LinkSegment(item4.GetFirstChild());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear()
		{
			if (vertices != null)
			{
				Iterator iterator = vertices.iterator();
				while (iterator.hasNext())
				{
					FlowVertex item = (FlowVertex)iterator.next();
					// The map entry goes first, because Release sets node to null.
					vertexBySegment.remove(item.node);
					item.Release();
				}
				vertices.clear();
				vertexBySegment.clear();
			}
		}

		public List GetVertices()
		{
			return vertices;
		}
	}
}
