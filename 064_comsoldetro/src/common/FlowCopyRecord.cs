/*
 * Per-node record that adds two node links, a copy node and an original node, to the
 * reflexive-edge state. Both links stay null until something assigns them.
 */
using com.soldetro.graph;
using com.soldetro.util;
namespace com.soldetro.common
{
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
		/// Either link may still be null, so its text falls back to an empty string instead of
		/// calling getText on null.
		/// </summary>
		internal override string DescribeOwner()
		{
			string copyText = "";
			string originalText = "";
			if (flowCopyNode != null)
			{
				copyText = flowCopyNode.getText();
			}
			if (flowOriginalNode != null)
			{
				originalText = flowOriginalNode.getText();
			}
			return base.DescribeOwner() + TSSystem.eol + "\tflowCopyNode = " + copyText + TSSystem.eol + "\tflowOriginalNode = " + originalText;
		}
	}

}
