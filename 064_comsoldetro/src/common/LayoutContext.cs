/*
 * Names LayoutOptions for this namespace; the constructor only forwards the graph.
 */
using com.soldetro.graph;

namespace com.soldetro.common
{
	internal class LayoutContext : LayoutOptions
	{
		#region Constructors
		
		public LayoutContext(PrinoVan graph)
		  : base(graph)
		{
		}
		
		#endregion
	}
}
