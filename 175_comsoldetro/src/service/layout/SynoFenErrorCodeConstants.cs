/*
 * Error codes the layout service adds to those of TSServiceErrorCodeConstants; because it extends
 * that class, the inherited codes can also be reached through this one. The codes run without gaps
 * from 26 to 46, one for each kind of invalid setting. Each name matches a value family or key,
 * such as orientation, direction, quality or cluster count.
 */
using System.Runtime.CompilerServices;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.service.layout
{
	[SourceFile("SynoFenErrorCodeConstants.java")]
	public class SynoFenErrorCodeConstants : TSServiceErrorCodeConstants
	{
		public const int NO_GRAPH_MANAGER = 26;

		public const int NO_ROUTING_EDGE_LIST = 27;

		public const int ORIENTATION_INVALID = 28;

		public const int DIRECTION_INVALID = 29;

		public const int ALIGNMENT_INVALID = 30;

		public const int DISTANCE_INVALID = 31;

		public const int SPACING_INVALID = 32;

		public const int RADIUS_INVALID = 33;

		public const int REGION_INVALID = 34;

		public const int ASSOCIATION_INVALID = 35;

		public const int LOCATION_INVALID = 36;

		public const int ATTACHMENT_SIDE_INVALID = 37;

		public const int QUALITY_INVALID = 38;

		public const int COST_INVALID = 39;

		public const int WEIGHT_INVALID = 40;

		public const int BALANCE_INVALID = 41;

		public const int LAYOUT_STYLE_INVALID = 42;

		public const int MIN_NUMBER_OF_CLUSTERS_INVALID = 43;

		public const int MAX_NUMBER_OF_CLUSTERS_INVALID = 44;

		public const int CLUSTER_SIZE_FACTOR_INVALID = 45;

		public const int ASPECT_RATIO_INVALID = 46;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenErrorCodeConstants()
		{
		}
	}
}
