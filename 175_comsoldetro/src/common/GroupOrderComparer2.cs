/*
 * Orders segments for ClusterLayout.AssignOrders. Segments in the same chain keep their position
 * within that chain. Any other segment is ranked by its chain's lowest order, or by its own
 * GetOrder when it has no chain.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
namespace com.soldetro.common
{
	internal class GroupOrderComparer2 : object, Comparator
	{
		internal Map NodeToCluster;
		internal Map NodeIndex;
		internal Map ClusterWeight;
		internal ClusterLayout Owner;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal GroupOrderComparer2(ClusterLayout owner, Map nodeToCluster, Map nodeIndex, Map clusterWeight)
		{
			this.Owner = owner;
			this.NodeToCluster = nodeToCluster;
			this.NodeIndex = nodeIndex;
			this.ClusterWeight = clusterWeight;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			int result = 0;
			OrientedSegment firstSegment = (OrientedSegment)first;
			OrientedSegment secondSegment = (OrientedSegment)second;
			Chain firstChain = (Chain)this.NodeToCluster.get(firstSegment);
			Chain secondChain = (Chain)this.NodeToCluster.get(secondSegment);
			// Same non-null chain: the result is the index difference, so positions 0 and 2 give
			// -2.
			if (firstChain == secondChain && firstChain != null)
			{
				Integer firstIndex = (Integer)this.NodeIndex.get(firstSegment);
				Integer secondIndex = (Integer)this.NodeIndex.get(secondSegment);
				result = firstIndex.intValue() - secondIndex.intValue();
			}
			else
			{
				int firstWeight = firstSegment.GetOrder();
				int secondWeight = secondSegment.GetOrder();
				// Example: a chained segment whose chain weight is 3 against an unchained segment
				// of order 5 gives -1; equal weights give 0.
				if (firstChain != null)
				{
					firstWeight = ((Integer)this.ClusterWeight.get(firstChain)).intValue();
				}
				if (secondChain != null)
				{
					secondWeight = ((Integer)this.ClusterWeight.get(secondChain)).intValue();
				}
				if (firstWeight < secondWeight)
				{
					result = -1;
				}
				else if (firstWeight > secondWeight)
				{
					result = 1;
				}
			}
			return result;
		}
		[HideFromJava]
		bool Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}
}
