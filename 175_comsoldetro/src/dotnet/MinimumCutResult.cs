/*
 * Typed view over minimum cut output: the total cost and the cut edge list are both stored for the
 * whole run, under a null context.
 */
namespace com.soldetro.dotnet
{
	using TSServiceOutputData = com.soldetro.service.TSServiceOutputData;
	
    public class MinimumCutResult : ServiceResultBase
    {
        public MinimumCutResult(TSServiceOutputData data)
        : base(data)
        {
        }
		
        public virtual int GetTotalCost()
        {
            return (int)this.GetOutputData().getValueAsInteger(null, "minimumCut:none:totalCost");
        }
		
        public virtual java.util.List GetEdgeList()
        {
            return (java.util.List)this.GetOutputData().getValue(null, "minimumCut:none:edgeList");
        }
    }
}
