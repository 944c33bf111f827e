/*
 * Typed view over tree test output that reads the tree and forest flags, both stored for the whole
 * run under a null context.
 */
namespace com.soldetro.dotnet
{
	using TSServiceOutputData = com.soldetro.service.TSServiceOutputData;
	
    public class TreeTestResult : ServiceResultBase
    {
        public TreeTestResult(TSServiceOutputData tssod)
        : base(tssod)
        {
        }
		
        public virtual bool IsTree()
        {
            return this.GetOutputData().getValueAsBoolean(null, "treeTest:none:tree");
        }
		
        public virtual bool IsForest()
        {
            return this.GetOutputData().getValueAsBoolean(null, "treeTest:none:forest");
        }
    }
}
