/*
 * Groups RouteGroups under one shared range. Absorbing another cluster merges its range and moves
 * its groups over, updating each group's back-reference to this cluster.
 */
using com.soldetro.util;


namespace com.soldetro.common
{
	
	public sealed class RouteCluster:SpacedRange
	{
		private readonly java.util.List groups;
		
		/// <summary>
		/// The source cluster ends up with no groups, and every moved group now points here.
		/// </summary>
		public void  AbsorbCluster(RouteCluster z)
		{
			this.MergeWith((LimitRange) z);
			java.util.Iterator aa = z.groups.iterator();
			while (aa.hasNext())
			{
				RouteGroup ab = (RouteGroup) aa.next();
				ab.SetCluster(this);
				this.groups.add(ab);
			}
			z.groups.clear();
		}
		
		public int GetMemberCount()
		{
			return this.groups.size();
		}
		
		internal RouteCluster(LimitRange z):base(z)
		{
			this.groups = new TSArrayList();
		}

		public void AddGroup(RouteGroup z)
		{
			this.groups.add(z);
			z.SetCluster(this);
		}
	}
}
