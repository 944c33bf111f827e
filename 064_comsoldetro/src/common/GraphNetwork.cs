/*
 * Wraps a graph without adding data of its own. Its description is empty, so it contributes no
 * text.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;

namespace com.soldetro.common
{
	public class GraphNetwork : AbstractGraphObject
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GraphNetwork(PrinoVan tsg) : base(tsg)
		{
		}

		protected internal override string GetDataName()
		{
			return "";
		}
	}
}
