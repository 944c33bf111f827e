/*
 * Extends the flow-copy record with an integer OriginalDistance, which starts at zero, and appends
 * that value to the owner description.
 */
using com.soldetro.graph;
namespace com.soldetro.common
{
	internal class DistanceFlowRecord : FlowCopyRecord
	{
		void initialize()
		{
			OriginalDistance = 0;
		}
		
		internal override string DescribeOwner()
		{
			return base.DescribeOwner() + com.soldetro.util.TSSystem.eol + "\toriginal distance = " + OriginalDistance;
		}
		internal int OriginalDistance;
		
		internal DistanceFlowRecord(TSNode tsn, DisconnectedGraphData ctx) : base(tsn, ctx)
		{
			initialize();
		}
	}
}
