/*
 * String keys for circular layout settings and results, all with circular as the second segment.
 * They cover graph-level quality, balance, cluster counts, spacing and cluster style, plus node
 * weight and cluster number and edge cost.
 */
using System.Runtime.CompilerServices;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.layout
{
	[SourceFile("TSCircularLayoutConstants.java")]
	public class TSCircularLayoutConstants : Object
	{
		public const string QUALITY = "layout:circular:graph:quality";

		public const string CLUSTER_SIZE_FACTOR = "layout:circular:graph:clusterSizeFactor";

		public const string BALANCE = "layout:circular:graph:balance";

		public const string MAX_NUMBER_OF_CLUSTERS = "layout:circular:graph:maxNumberOfClusters";

		public const string MIN_NUMBER_OF_CLUSTERS = "layout:circular:graph:minNumberOfClusters";

		public const string NODE_WEIGHT = "layout:circular:node:weight";

		public const string EDGE_COST = "layout:circular:edge:cost";

		public const string CLUSTER_SPACING = "layout:circular:graph:clusterSpacing";

		public const string NODE_SPACING = "layout:circular:graph:nodeSpacing";

		public const string CLUSTER_LAYOUT_STYLE = "layout:circular:graph:clusterLayoutStyle";

		/// <summary>
		/// Differs from CLUSTER_LAYOUT_STYLE only in its last segment, clusterGraphLayoutStyle, so
		/// the two are distinct keys.
		/// </summary>
		public const string CLUSTER_LAYOUT_STYLE_OLD = "layout:circular:graph:clusterGraphLayoutStyle";

		/// <summary>
		/// TSCircularLayoutOutputTailor uses this key string in its cluster number getter and
		/// setter.
		/// </summary>
		public const string NODE_CLUSTER_NUMBER = "layout:circular:node:clusterNumber";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCircularLayoutConstants()
		{
		}
	}
}
