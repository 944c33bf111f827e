/*
 * Typed view over cycle-breaking edge detection output: the edge lists are stored for the whole
 * run under a null context, and the backward flag is stored per edge.
 */
namespace com.soldetro.dotnet
{
	using TSEdge = com.soldetro.graph.TSEdge;
	using TSServiceOutputData = com.soldetro.service.TSServiceOutputData;
	
    public class CycleBreakingResult : ServiceResultBase
    {
        public CycleBreakingResult(TSServiceOutputData data)
        : base(data)
        {
        }
		
        public virtual java.util.List GetEdgeList()
        {
            return (java.util.List)this.GetOutputData().getValue(null, "cycleBreakingEdgeDetection:none:edgeList");
        }
		
        public virtual java.util.List GetReflexiveEdgeList()
        {
            // Reflexive edges are read from a key of their own, apart from the main edge list.
            return (java.util.List)this.GetOutputData().getValue(null, "cycleBreakingEdgeDetection:none:reflexiveEdgeList");
        }

        public virtual bool IsBackwardEdge(TSEdge tSEdge)
        {
            return this.GetOutputData().getValueAsBoolean(tSEdge, "cycleBreakingEdgeDetection:edge:backward");
        }
    }
}
