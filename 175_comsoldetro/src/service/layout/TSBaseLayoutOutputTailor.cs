/*
 * Base for the per-style output tailors: it keeps the TSServiceOutputData given to its
 * constructor, and subclasses read and write result values on that object through getOutputData.
 */
using System.Runtime.CompilerServices;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.layout
{
	[SourceFile("TSBaseLayoutOutputTailor.java")]
	public class TSBaseLayoutOutputTailor : Object
	{
		private TSServiceOutputData outputData;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSBaseLayoutOutputTailor(TSServiceOutputData tssod)
		{
			outputData = tssod;
		}

		public virtual TSServiceOutputData getOutputData()
		{
			return outputData;
		}
	}
}
