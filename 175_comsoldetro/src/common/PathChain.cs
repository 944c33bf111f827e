/*
 * Holds one routed edge as a chain of endpoints, with links to neighbouring chains, a resolved
 * element and a list of flags. Merging joins another chain's endpoints, flags and Previous link
 * into this one and empties the other. The route groups at either end come from the attached
 * RouteBundle, with the Reversed flag choosing its start or end port. When no bundle is attached,
 * they are borrowed from an adjacent chain that has one.
 */
using com.soldetro.util;

namespace com.soldetro.common
{
	
	public sealed partial class PathChain:java.lang.Object
	{
		public com.soldetro.drawing.TSDEdge GetDrawingEdge()
		{
			return edge.GetEdge();
		}
		
		public bool IsReversed()
		{
			return Reversed;
		}
		
		public int GetId()
		{
			return id;
		}


		internal readonly EdgeList Endpoints;
		
		internal bool Reversed;

		/// <summary>
		/// Index 0 holds this chain's own flag; merging appends the other chain's flags after it,
		/// so index 0 always stays this chain's value.
		/// </summary>
		internal readonly java.util.List Flags;
		
		/// <summary>
		/// Shared counter; each constructed chain takes the current value as its id and then
		/// increments it.
		/// </summary>
		public static int NextId = 0;
		
		internal PathChain Previous;
		
		internal PathChain Next;
		
		internal TBox Element;
		
		private RoutingEdge edge;
		
		private RouteBundle listener;
		
		private readonly int id;
		
		internal void  SetListener(RouteBundle o)
		{
            listener = o;
		}
		
		public RoutingEdge GetEdgeRef()
		{
			return edge;
		}
		
		public TBox GetElement()
		{
			return Element;
		}

		/// <summary>
		/// Example: with a bundle and Reversed false, the result is the bundle's StartPort. Without
		/// a bundle, the next chain's bundle is asked through its GetNextGroup, so the two
		/// directions mirror each other. The result is null when neither chain has a bundle.
		/// </summary>
		public RouteGroup GetPreviousGroup()
		{
			RouteGroup o = null;
			if (this.GetListener() != null)
			{
				if (Reversed)
				{
					o = this.GetListener().EndPort();
				}
				else
				{
					o = this.GetListener().StartPort();
				}
			}
			else if (Next != null && Next.GetListener() != null)
			{
                o = Next.GetNextGroup();
			}
			return o;
		}
        
		public RouteGroup GetNextGroup()
		{
			RouteGroup o = null;
			if (this.GetListener() != null)
			{
				if (Reversed)
				{
					o = this.GetListener().StartPort();
				}
				else
				{
					o = this.GetListener().EndPort();
				}
			}
			else if (Previous != null && Previous.GetListener() != null)
			{
                o = Previous.GetPreviousGroup();
			}
			return o;
		}
		
		/// <summary>
		/// Starts with exactly two endpoints and a single TRUE flag. Only the first endpoint's side
		/// decides the element.
		/// </summary>
		internal PathChain(RoutingEdge o, EndpointRef z, EndpointRef aa)
		{
            edge = o;
            Endpoints = new NodeList();
            Endpoints.addFirst(z);
            Endpoints.addLast(aa);
            Element = ResolveElement(z, aa);
			Flags = new TSArrayList();
			Flags.add(java.lang.Boolean.TRUE);
			id = NextId;
			NextId++;
		}
		
		/// <summary>
		/// Drops o's first endpoint before appending the rest. This chain adopts o's element when
		/// its own element's owner is that element. It also takes over o's Previous link and
		/// re-points that neighbour back here. Afterwards o has no endpoints, flags, links, element
		/// or edge.
		/// </summary>
		internal void  MergeWith(PathChain o)
		{
			if (Element.GetOwner() == o.Element)
			{
				Element = o.Element;
			}
			o.Endpoints.removeFirst();
            ((java.util.List)Endpoints).addAll((java.util.Collection)o.Endpoints);
			Previous = o.Previous;
			Flags.addAll((java.util.Collection)o.Flags);
			if (Previous != null)
			{
				Previous.Next = this;
			}
			o.Flags.clear();
            o.Previous = null;
			o.Next = null;
			((java.util.List)o.Endpoints).clear();
			o.Element = null;
			o.edge = null;
		}
		
		public void  SetFlag(bool b)
		{
			int o = b?1:0;
			Flags.set(0, TSSystem.valueOf(o != 0));
		}
		
		public EndpointRef GetFirstEndpoint()
		{
			return (EndpointRef) Endpoints.getFirst();
		}
		
		public EndpointRef GetLastEndpoint()
		{
			return (EndpointRef) Endpoints.getLast();
		}
		
		public RouteBundle GetListener()
		{
            return listener;
		}
		
		public TBox GetStartElement()
		{
			return (this.GetFirstEndpoint().Element);
		}
		
		public TBox GetEndElement()
		{
			return (this.GetLastEndpoint().Element);
		}
		
		/// <summary>
		/// Side 1 means the endpoint's own element; any other side uses that element's parent.
		/// </summary>
		private static TBox ResolveElement(EndpointRef o, EndpointRef z)
		{
			TBox aa;
			if (o.Side == 1)
			{
				aa = o.Element;
			}
			else
			{
				aa = o.Element.GetParent();
			}
			return aa;
		}
		
		public bool GetFlag()
		{
            return ((java.lang.Boolean) Flags.get(0)).booleanValue();
		}
	}
}
