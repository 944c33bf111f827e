/*
 * Gives typed access to a label's computed center point in the service output data.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.service.layout
{
	[SourceFile("TSLabelingOutputTailor.java")]
	public class TSLabelingOutputTailor : TSBaseLayoutOutputTailor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLabelingOutputTailor(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCenter(TSLabel tsl, TSConstPoint tscp)
		{
			// Stored under the LABEL_CENTER key string from TSBaseGeneralLayoutConstants, repeated
			// here as a literal.
			getOutputData().setValue(tsl, "all:all:label:center", tscp);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstPoint getCenter(TSLabel tsl)
		{
			// Whatever is stored under this key must be a TSConstPoint, or this cast fails.
			return (TSConstPoint)getOutputData().getValue(tsl, "all:all:label:center");
		}
	}
}
