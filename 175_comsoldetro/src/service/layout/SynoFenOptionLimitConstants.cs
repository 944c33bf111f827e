/*
 * Holds the allowed lower and upper bounds for numeric layout options as paired MIN_VALUE and
 * MAX_VALUE constants. The class has no behavior beyond an empty constructor, so any range check
 * lives in the code that reads these values.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.service.layout
{
	public class SynoFenOptionLimitConstants : java.lang.Object
	{
		
		public const double COMPONENT_CONSTANT_SPACING_MIN_VALUE = 0.0;
		
		/// <summary>
		/// An upper bound of positive infinity gives this spacing no finite ceiling, so only the
		/// lower bound of zero restricts it.
		/// </summary>
		public const double COMPONENT_CONSTANT_SPACING_MAX_VALUE = double.PositiveInfinity;
		
		public const double COMPONENT_PROPORTIONAL_SPACING_MIN_VALUE = 0.0;
		
		public const double COMPONENT_PROPORTIONAL_SPACING_MAX_VALUE = 5.0;
		
		public const double DISCONNECTED_NODES_CONSTANT_SPACING_MIN_VALUE = 0.0;
		
		public const double DISCONNECTED_NODES_CONSTANT_SPACING_MAX_VALUE = double.PositiveInfinity;
		
		public const double DISCONNECTED_NODES_PROPORTIONAL_SPACING_MIN_VALUE = 0.0;
		
		public const double DISCONNECTED_NODES_PROPORTIONAL_SPACING_MAX_VALUE = 5.0;
		
		public const double NODE_SPACING_MIN_VALUE = 0.0;
		
		public const double NODE_SPACING_MAX_VALUE = double.PositiveInfinity;
		
		public const double CLUSTER_SPACING_MIN_VALUE = 0.0;
		
		public const double CLUSTER_SPACING_MAX_VALUE = double.PositiveInfinity;
		
		public const int EDGE_COST_MIN_VALUE = 0;
		
		/// <summary>
		/// 2147483647 is int.MaxValue, so the cost range covers every non-negative int.
		/// </summary>
		public const int EDGE_COST_MAX_VALUE = 2147483647;
		
		public const int NODE_WEIGHT_MIN_VALUE = 0;
		
		public const int NODE_WEIGHT_MAX_VALUE = 2147483647;
		
		/// <summary>
		/// Unlike the other lower bounds here, balance cannot go down to zero; its range runs from
		/// 0.2 to 5.0.
		/// </summary>
		public const double BALANCE_MIN_VALUE = 0.2;
		
		public const double BALANCE_MAX_VALUE = 5.0;
		
		/// <summary>
		/// Both cluster-count limits start at one, so zero clusters falls outside either range.
		/// </summary>
		public const int MAX_NUMBER_OF_CLUSTERS_MIN_VALUE = 1;
		
		public const int MAX_NUMBER_OF_CLUSTERS_MAX_VALUE = 2147483647;
		
		public const int MIN_NUMBER_OF_CLUSTERS_MIN_VALUE = 1;
		
		public const int MIN_NUMBER_OF_CLUSTERS_MAX_VALUE = 2147483647;
		
		public const double CLUSTER_SIZE_FACTOR_MIN_VALUE = 0.01;
		
		public const double CLUSTER_SIZE_FACTOR_MAX_VALUE = 100.0;
		
		public const double ASPECT_RATIO_MIN_VALUE = 0.1;
		
		public const double ASPECT_RATIO_MAX_VALUE = 10.0;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenOptionLimitConstants() : base()
		{
		}
	}
}
