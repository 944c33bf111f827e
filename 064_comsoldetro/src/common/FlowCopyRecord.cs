using com.soldetro.graph;
using com.soldetro.util;
namespace com.soldetro.common
{
	/// <summary>
	/// Keeps a flow copy node and its original node next to the base edge state. Both stay null
	/// until set.
	/// </summary>
	internal class FlowCopyRecord : ReflexiveEdgeState
	{
		
		internal TSNode flowCopyNode;
		
		
		internal TSNode flowOriginalNode;
		
		private void initializeInstanceFields()
		{
			flowCopyNode = null;
			flowOriginalNode = null;
		}
		
		internal FlowCopyRecord(TSNode tsn, DisconnectedGraphData ctx) : base(tsn, ctx)
		{
			initializeInstanceFields();
		}
		
		/// <summary>
		/// A null node prints as empty text, not as "null".
		/// </summary>
		internal override string DescribeOwner()
		{
			string text = "";
			string text1 = "";
			if (flowCopyNode != null)
			{
				text = flowCopyNode.getText();
			}
			if (flowOriginalNode != null)
			{
				text1 = flowOriginalNode.getText();
			}
			return base.DescribeOwner() + TSSystem.eol + "\tflowCopyNode = " + text + TSSystem.eol + "\tflowOriginalNode = " + text1;
		}
	}

}
