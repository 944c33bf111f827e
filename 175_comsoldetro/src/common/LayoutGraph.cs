/*
 * Keeps two oriented graphs and builds their vertices on demand, one vertex per SpacedRange.
 * AddEdge links two range vertices and attaches the edge to the vertex of a third range, which
 * owns it. A range's direction decides which graph its vertex goes into. The same flag on the
 * middle range decides which graph gets the edge, and it picks the opposite graph for edges.
 */
using com.soldetro.util;

namespace com.soldetro.common
{
	
	public class LayoutGraph:java.lang.Object
	{
		public OrientedGraph PrimaryGraph;

		public OrientedGraph SecondaryGraph;
		
		/// <summary>
		/// Maps each SpacedRange to its single LayoutNode2; the map keeps vertex creation from
		/// making duplicates.
		/// </summary>
		private readonly java.util.Map vertices;
		
		public LayoutNode2 GetVertex(SpacedRange d)
		{
			LayoutNode2 e = (LayoutNode2) this.vertices.get((object) d);
			if (e == null)
			{
				e = this.CreateVertex(d);
			}
			return e;
		}
		
		/// <summary>
		/// Example: if f has a forward direction, the edge goes into SecondaryGraph, while f's own
		/// vertex, if it is new, goes into PrimaryGraph. Vertices for e, h and f are created on
		/// first use.
		/// </summary>
		public LayoutEdge AddEdge(SpacedRange e, SpacedRange f, SpacedRange h, double d)
		{
			LayoutEdge l;
			if (f.HasForwardDirection())
			{
                l = (LayoutEdge)SecondaryGraph.addEdge(GetVertex(e), GetVertex(h));
			}
			else
			{
                l = (LayoutEdge)PrimaryGraph.addEdge(GetVertex(e), GetVertex(h));
			}
			LayoutNode2 m = this.GetVertex(f);
			m.AddEdge(l);
			l.ownerNode = m;
			l.SetPayload(f);
			l.lengthWeight = (double) d;
			return l;
		}
		
		public LayoutGraph(int i)
		{
			PrimaryGraph = new OrientedGraph(this);
			SecondaryGraph = new OrientedGraph(this);
			this.vertices = new TSHashMap(i);
		}
		
		/// <summary>
		/// Registers the new vertex in the map before placing it, so later GetVertex calls for the
		/// same range return it.
		/// </summary>
		virtual protected internal LayoutNode2 CreateVertex(SpacedRange d)
		{
			LayoutNode2 e = new LayoutNode2();
			e.SetPayload(d);
			this.vertices.put((object) d, (object) e);
			if (d.HasForwardDirection())
			{
				PrimaryGraph.insert(e);
			}
			else
			{
				SecondaryGraph.insert(e);
			}
			return e;
		}
		
		public LayoutGraph():this(64)
		{
		}
		
		/// <summary>
		/// Only the lookup map is emptied; vertices already inserted into the two graphs stay
		/// there.
		/// </summary>
		virtual protected internal void  ClearVertices()
		{
			if (this.vertices != null)
			{
				this.vertices.clear();
			}
		}
	}
}
