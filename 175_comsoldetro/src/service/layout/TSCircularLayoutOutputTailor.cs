/*
 * Gives typed access to the circular layout's per-node cluster number in the service output data.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.service.layout
{
	[SourceFile("TSCircularLayoutOutputTailor.java")]
	public class TSCircularLayoutOutputTailor : TSBaseLayoutOutputTailor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCircularLayoutOutputTailor(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getClusterNumber(TSDNode tsdn)
		{
			// Reads the key as an integer from the shared output data. The literal repeats
			// TSCircularLayoutConstants.NODE_CLUSTER_NUMBER, so the two must change together.
			return getOutputData().getValueAsInteger(tsdn, "layout:circular:node:clusterNumber");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setClusterNumber(TSDNode tsdn, int i)
		{
			getOutputData().setValue(tsdn, "layout:circular:node:clusterNumber", i);
		}
	}
}
