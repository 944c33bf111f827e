/*
 * Graph object whose only own behavior is reporting an empty data name; construction hands its
 * argument straight to the base.
 */
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	using System;
	
	using IKVM.Attributes;
	
	using com.soldetro.util;
	using com.soldetro.graph;
	
	[SourceFile(null)]
	public class BlankLabelGraph : AbstractGraphObject
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BlankLabelGraph(PrinoVan tsg) : base(tsg)
		{
		}
		protected internal override System.String GetDataName()
		{
			return "";
		}
	}
}
