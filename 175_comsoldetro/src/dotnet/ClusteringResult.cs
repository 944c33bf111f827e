/*
 * Typed view over clustering output: each getter reads one clustering key from the wrapped output
 * data, per node, per constraint, or for the whole run.
 */
namespace com.soldetro.dotnet
{
	using TSNode = com.soldetro.graph.TSNode;
	using TSServiceOutputData = com.soldetro.service.TSServiceOutputData;
	
    public class ClusteringResult : ServiceResultBase
    {
        public ClusteringResult(TSServiceOutputData data)
        : base(data)
        {
        }
		
        public virtual int GetClusterNumber(TSNode obj)
        {
            return (int)this.GetOutputData().getValueAsInteger(obj, "clustering:node:clusterNumber");
        }
		
        public virtual java.util.List GetClusterList()
        {
            // A null context marks a value stored for the whole run rather than for one object.
            return (java.util.List)this.GetOutputData().getValue(null, "clustering:none:clusterList");
        }
		
        public virtual bool IsConstraintFulfilled(NodeListConstraint constraint)
        {
            return this.GetOutputData().getValueAsBoolean(constraint, "clustering:constraint:fulfilled");
        }
    }
}
