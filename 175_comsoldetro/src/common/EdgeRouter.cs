/*
 * Turns a routing edge into a list of path chains between the boxes it passes through.
 * CollectEndpoints walks the edge's segment keys. For each consecutive pair it emits side-2
 * endpoints climbing to their common ancestor, then side-1 endpoints descending to the next
 * layout. RouteEdge pairs consecutive endpoints into linked chains and clears the flag on chains
 * touching margin frames or their own owner. It also merges neighbouring chains at some locked and
 * active boxes.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public sealed class EdgeRouter : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeRouter()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List RouteEdge(RoutingEdge edge)
		{
			EdgeList endpoints = this.CollectEndpoints(edge.GetSegments());
			NodeList chains = new NodeList();
			PathChain previous = null;
			EndpointRef start;
			// Endpoints are paired as (e0,e1), (e1,e2) and so on, so each inner endpoint ends one
			// chain and starts the next; the new chain's Next points to the chain built before it.
			while (endpoints.size() > 1)
			{
				start = (EndpointRef)(object)endpoints.removeFirst();
				EndpointRef end = (EndpointRef)(object)endpoints.getFirst();
				PathChain chain = new PathChain(edge, start, end);
				if (null != previous)
				{
					chain.Next = previous;
					previous.Previous = chain;
				}
				if (2 == start.GetSide() && (object)start.GetElement() is MarginFrameNode)
				{
					chain.SetFlag(false);
				}
				else if (1 == end.GetSide() && (object)end.GetElement() is MarginFrameNode)
				{
					chain.SetFlag(false);
				}
				((EdgeList)chains).addLast(chain);
				previous = chain;
			}
			// The first and last chains are read without an emptiness check, so at least two
			// endpoints are expected. A first chain that starts at an active box and ends at that
			// box's owner has its flag cleared, and the last chain mirrors this.
			PathChain first = (PathChain)(object)((EdgeList)chains).getFirst();
			if (first.GetFirstEndpoint().GetElement().IsActive() && (object)first.GetLastEndpoint().GetElement() == (object)first.GetFirstEndpoint().GetElement().GetOwner())
			{
				first.SetFlag(false);
			}
			PathChain last = (PathChain)(object)((EdgeList)chains).getLast();
			if (last.GetLastEndpoint().GetElement().IsActive() && (object)last.GetFirstEndpoint().GetElement() == (object)last.GetLastEndpoint().GetElement().GetOwner())
			{
				last.SetFlag(false);
			}
			java.util.Iterator iterator = ((EdgeList)chains).iterator();
			PathChain current = (PathChain)iterator.next();
			while (iterator.hasNext())
			{
				PathChain next = (PathChain)iterator.next();
				int merge = 0;
				// next folds into current when it runs from a locked side-1 endpoint to an active
				// side-1 endpoint, or when current runs from an active side-2 endpoint to a locked
				// side-2 one. current is kept after a merge, so several chains can fold into it.
				merge |= ((!next.GetFirstEndpoint().Element.IsLocked() || next.GetFirstEndpoint().Side != 1 || !next.GetLastEndpoint().Element.IsActive() || next.GetLastEndpoint().Side != 1) ? 0 : 1);
				merge |= ((!current.GetFirstEndpoint().Element.IsActive() || current.GetFirstEndpoint().Side != 2 || !current.GetLastEndpoint().Element.IsLocked() || current.GetLastEndpoint().Side != 2) ? 0 : 1);
				if (0 != merge)
				{
					current.MergeWith(next);
					iterator.remove();
				}
				else
				{
					current = next;
				}
			}
			return chains;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private EdgeList CollectEndpoints(EdgeList keys)
		{
			NodeList endpoints = new NodeList();
			java.util.Iterator iterator = keys.iterator();
			SortKey current = (SortKey)iterator.next();
			SortKey first = (SortKey)(object)keys.getFirst();
			SortKey last = (SortKey)(object)keys.getLast();
			while (iterator.hasNext())
			{
				SortKey previous = current;
				current = (SortKey)iterator.next();
				// When the first or last layout is itself the ancestor, the ancestor is moved
				// above it so CollectPath still includes that layout. A locked ancestor next to
				// the first or last key, and a visible ancestor equal to either layout, are raised
				// further.
				TBox ancestor = current.GetLayout().FindCommonAncestor(previous.GetLayout());
				while ((ancestor.IsActive() || ancestor.IsLocked()) && (((object)previous.GetLayout() == (object)first.GetLayout() && (object)previous.GetLayout() == (object)ancestor) || ((object)current.GetLayout() == (object)last.GetLayout() && (object)current.GetLayout() == (object)ancestor)))
				{
					ancestor = ancestor.GetOwner2();
				}
				if (ancestor.IsLocked() && ((object)previous.GetLayout() == (object)first.GetLayout() || (object)current.GetLayout() == (object)last.GetLayout() || ((object)ancestor == (object)current.GetLayout() && (object)ancestor == (object)previous.GetLayout())))
				{
					ancestor = ancestor.GetOwner2();
				}
				if (ancestor.IsVisible() && ((object)ancestor == (object)previous.GetLayout() || (object)ancestor == (object)current.GetLayout()))
				{
					ancestor = ancestor.GetOwner2().GetOwner2();
				}
				EdgeList path = this.CollectPath(previous.GetLayout(), ancestor);
				((EdgeList)endpoints).addLast(new EndpointRef((TBox)(object)path.removeFirst(), 2, new DistanceVector(previous.Secondary)));
				while (!((java.util.List)path).isEmpty())
				{
					((EdgeList)endpoints).addLast(new EndpointRef((TBox)(object)path.removeFirst(), 2, new DistanceVector(4)));
				}
				path = this.CollectPath(current.GetLayout(), ancestor);
				while (path.size() > 1)
				{
					((EdgeList)endpoints).addLast(new EndpointRef((TBox)(object)path.removeLast(), 1, new DistanceVector(4)));
				}
				((EdgeList)endpoints).addLast(new EndpointRef((TBox)(object)path.removeLast(), 1, new DistanceVector(current.Primary)));
			}
			return endpoints;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private EdgeList CollectPath(TBox from, TBox ancestor)
		{
			NodeList path = new NodeList();
			TBox box = from;
			while ((object)box != (object)ancestor)
			{
				((EdgeList)path).addLast(box);
				box = box.GetParent();
			}
			return path;
		}
	}
}
