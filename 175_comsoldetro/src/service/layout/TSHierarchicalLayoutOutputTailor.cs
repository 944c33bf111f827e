/*
 * Gives typed access to the hierarchical layout's per-node level number in the service output
 * data.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.service.layout
{
	[SourceFile("TSHierarchicalLayoutOutputTailor.java")]
	public class TSHierarchicalLayoutOutputTailor : TSBaseLayoutOutputTailor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSHierarchicalLayoutOutputTailor(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLevelNumber(TSDNode tsdn)
		{
			// The literal repeats TSHierarchicalLayoutConstants.NODE_LEVEL_NUMBER, and the getter
			// and setter use the same string, so a change to any of them must be made to all.
			return getOutputData().getValueAsInteger(tsdn, "layout:hierarchical:node:levelNumber");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLevelNumber(TSDNode tsdn, int i)
		{
			getOutputData().setValue(tsdn, "layout:hierarchical:node:levelNumber", i);
		}
	}
}
