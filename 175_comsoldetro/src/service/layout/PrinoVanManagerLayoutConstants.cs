/*
 * String keys for layout settings and results held on the graph manager. Each key has four
 * colon-separated segments; the third names the kind of object the value belongs to, such as
 * graphManager, constraint or none, and the last names the property.
 */
using System.Runtime.CompilerServices;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.layout
{
	[SourceFile("PrinoVanManagerLayoutConstants.java")]
	public class PrinoVanManagerLayoutConstants : Object
	{
		public const string GRAPH_MANAGER = "all:all:none:graphManager";

		public const string CONSTRAINT_MANAGER = "all:all:graphManager:constraintManager";

		public const string INCREMENTAL_LAYOUT = "layout:all:graphManager:incrementalLayout";

		/// <summary>
		/// Horizontal and vertical intergraph edge spacing are separate keys, so each direction is
		/// set on its own.
		/// </summary>
		public const string HORIZONTAL_SPACING_BETWEEN_INTERGRAPH_EDGES = "layout:all:graphManager:horizontalSpacingBetweenIntergraphEdges";

		public const string VERTICAL_SPACING_BETWEEN_INTERGRAPH_EDGES = "layout:all:graphManager:verticalSpacingBetweenIntergraphEdges";

		/// <summary>
		/// Values for this key are the OPERATION_* codes in SynoFenConstants.
		/// </summary>
		public const string OPERATION = "all:all:none:operation";

		public const string FULFILLED = "layout:all:constraint:fulfilled";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PrinoVanManagerLayoutConstants()
		{
		}
	}
}
