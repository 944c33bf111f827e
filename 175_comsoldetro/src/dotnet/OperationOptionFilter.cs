/*
 * Input filter that copies all options into the target input data and then drops every option that
 * belongs neither to the selected operation nor to the shared all: group. The operation is read as
 * an integer from all:none:operation and mapped to its name prefix, so only options the chosen
 * operation can use are passed on.
 */
using System;
namespace com.soldetro.dotnet
{
	using TSServiceInputFilter = com.soldetro.service.client.TSServiceInputFilter;
	using TSServiceInputData = com.soldetro.service.TSServiceInputData;
	using TSItemWrapper = com.soldetro.util.option.TSItemWrapper;
	
    public class OperationOptionFilter : TSServiceInputFilter
    {
        public OperationOptionFilter()
        {
        }
        private string GetOperationName(int operation)
        {
            // Codes with no case, such as 24 or -1, leave the result null.
            string @object = null;
            switch (operation)
            {
                case 12:
                    @object = "acyclicTest";
                    break;
					
                case 11:
                    @object = "allPairsShortestPaths";
                    break;
					
                case 4:
                    @object = "biconnectedComponents";
                    break;
					
                case 0:
                    @object = "breadthFirstSearch";
                    break;
					
                case 1:
                    @object = "depthFirstSearch";
                    break;
					
                case 20:
                    @object = "clustering";
                    break;
					
                case 3:
                    @object = "connectedComponents";
                    break;
					
                case 14:
                    @object = "cycleBreakingEdgeDetection";
                    break;
					
                case 8:
                    @object = "disjointPaths";
                    break;
					
                case 17:
                    @object = "maximumFlow";
                    break;
					
                case 18:
                    @object = "minimumCostFlow";
                    break;
					
                case 19:
                    @object = "minimumCut";
                    break;
					
                case 16:
                    @object = "minimumSpanningTree";
                    break;
					
                case 13:
                    @object = "newCycleTest";
                    break;
					
                case 6:
                    @object = "pathExistsTest";
                    break;
					
                case 9:
                    @object = "reachableNodes";
                    break;
					
                case 22:
                    @object = "rootCause";
                    break;
					
                case 23:
                    @object = "simplePaths";
                    break;
					
                case 10:
                    @object = "shortestPaths";
                    break;
					
                case 21:
                    @object = "sortedPaths";
                    break;
					
                case 5:
                    @object = "stronglyConnectedComponents";
                    break;
					
                case 2:
                    @object = "topologicalSort";
                    break;
					
                case 15:
                    @object = "treeTest";
                    break;
					
                case 7:
                    @object = "uniquePathTest";
                    break;
					
            }
            return @object;
        }
        private bool IsForeignOption(int operation, string name)
        {
			// An option is kept when its name starts with the operation name plus a colon or with
			// all:, compared ordinally, character by character. Example: for operation 10 the
			// prefix is shortestPaths:, so shortestPaths:node:cost stays,
			// clustering:none:clusterList is removed and all:none:graph stays. For an unmapped
			// code the null name concatenates to just a colon, so only all: options and names
			// beginning with a colon survive.
			if (!name.StartsWith(this.GetOperationName(operation) + ":", StringComparison.Ordinal) && !name.StartsWith("all:", StringComparison.Ordinal))
				return true;
			else
				return false;
        }
		
        private void RemoveForeignOptions(TSServiceInputData data, int operation)
        {
            for (java.util.Iterator iterator = data.getAllValueList().iterator(); iterator.hasNext(); )
            {
                TSItemWrapper tSItemWrapper = (TSItemWrapper)iterator.next();
                // Removal uses both context and name, so each stored copy of a foreign option is
                // removed on its own.
                if (this.IsForeignOption(operation, tSItemWrapper.getName()))
                    data.remove(tSItemWrapper.getContext(), tSItemWrapper.getName());
            }
        }
		
        public override void execute(TSServiceInputData tssid1, TSServiceInputData tssid2)
        {
            // Options are copied before the operation is read, so the operation code must be
            // present in the source data.
            tssid2.copyAllOptions(tssid1);
            int valueAsInteger = (int)tssid2.getValueAsInteger(null, "all:none:operation");
            this.RemoveForeignOptions(tssid2, valueAsInteger);
        }
    }
}
