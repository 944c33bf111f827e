/*
 * Collects the route bundles that meet one element with a shared flow vector. Each bundle is
 * sorted into the primary or secondary list by a side code and a flag. Groups can be merged;
 * merging moves the flow and re-points the other group's bundles here. A group can also join a
 * RouteCluster, and its scale direction adds side bounds to the flow.
 */
namespace com.soldetro.common
{
	
	public sealed class RouteGroup:java.lang.Object
	{
		private readonly java.util.List primaryMembers;
		private readonly java.util.List secondaryMembers;
		private readonly TBox element;
		private readonly DistanceVector flow;
		private Direction scale;
		private RouteCluster cluster;
		
		public TBox GetElement()
		{
			return element;
		}

		/// <summary>
		/// When no cluster exists, the new cluster's AddGroup sets this group's cluster field, so
		/// the return is that new cluster. Otherwise h is flipped to the cluster's direction only
		/// for the merge and flipped back, so the caller's range keeps its orientation.
		/// </summary>
		public RouteCluster GetOrCreateCluster(LimitRange h)
		{
			if (cluster == null)
			{
				RouteCluster m = new RouteCluster(h);
				m.AddGroup(this);
			}
			else
			{
				int l = (h.Direction != cluster.Direction)?1:0;
                if (l != 0) h.Flip();
				cluster.MergeWith(h);
                if (l != 0) h.Flip();
			}
			return cluster;
		}
		
		/// <summary>
		/// Two groups match only when they share the element and their flows have a finite sum.
		/// </summary>
		public bool MatchesGroup(RouteGroup h)
		{
            return (h.element != element || !h.flow.HasFiniteSumWith(flow))?false:true;
		}
		
		public void SetScale(Direction h)
		{
			scale = h;
			this.MergeFlow(EdgeEndpointClipper.CreateSideBounds(h));
		}
		
		public void MergeFlow(DistanceVector h)
		{
			flow.AddVector(h);
		}
		
		public DistanceVector GetFlow()
		{
			return flow;
		}
		
		/// <summary>
		/// Merging a group into itself does nothing. The other group's bundles are re-pointed
		/// through ReplacePort, and then its lists are cleared.
		/// </summary>
		public void MergeFrom(RouteGroup h)
		{
			if (h != this)
			{
				flow.AddVector(h.flow);
				java.util.Iterator l = h.primaryMembers.iterator();
				while (l.hasNext())
				{
					RouteBundle m = (RouteBundle) l.next();
					m.ReplacePort(h, this);
				}
				h.primaryMembers.clear();
				l = h.secondaryMembers.iterator();
				while (l.hasNext())
				{
					RouteBundle m = (RouteBundle) l.next();
					m.ReplacePort(h, this);
				}
				h.secondaryMembers.clear();
			}
		}

		public Direction GetScale()
		{
			return scale;
		}
		
		public RouteCluster GetCluster()
		{
			return cluster;
		}
		
		internal RouteGroup(EndpointRef h)
		{
			element = h.Element;
            flow = h.Flow;
            primaryMembers = new NodeList();
            secondaryMembers = new NodeList();
			cluster = null;
            scale = Direction.Undefined;
		}
		
		/// <summary>
		/// The list is chosen by an XOR of the flag with side code 1. Example: l = 1 with m false,
		/// or l = 0 with m true, goes to secondary. l = 1 with m true goes to primary.
		/// </summary>
		internal void  AddMember(RouteBundle h, int l, bool m)
		{
			int o = m?1:0;
			int z = o ^ ((l == 1)?1:0);
			if (z != 0)
			{
				secondaryMembers.add(h);
			}
			else
			{
				primaryMembers.add(h);
			}
		}
		
		public java.util.List GetPrimaryMembers()
		{
			return primaryMembers;
		}
		
		public java.util.List GetSecondaryMembers()
		{
			return secondaryMembers;
		}
		
		public void  SetCluster(RouteCluster h)
		{
			cluster = h;
		}
	}
}
