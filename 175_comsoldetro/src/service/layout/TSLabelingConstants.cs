/*
 * String keys for label placement. All start with labeling:all and name nodeLabel, edgeLabel or
 * connectorLabel as the third segment. Every label kind has a fixed flag. Node labels add
 * orientation, region and location, edge labels add region and association, and connector labels
 * add orientation and region.
 */
using System.Runtime.CompilerServices;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.layout
{
	[SourceFile("TSLabelingConstants.java")]
	public class TSLabelingConstants : Object
	{
		public const string NODE_LABEL_FIXED = "labeling:all:nodeLabel:fixed";

		public const string EDGE_LABEL_FIXED = "labeling:all:edgeLabel:fixed";

		public const string CONNECTOR_LABEL_FIXED = "labeling:all:connectorLabel:fixed";

		public const string NODE_LABEL_ORIENTATION = "labeling:all:nodeLabel:orientation";

		public const string NODE_LABEL_REGION = "labeling:all:nodeLabel:region";

		public const string NODE_LABEL_LOCATION = "labeling:all:nodeLabel:location";

		public const string EDGE_LABEL_REGION = "labeling:all:edgeLabel:region";

		public const string EDGE_LABEL_ASSOCIATION = "labeling:all:edgeLabel:association";

		public const string CONNECTOR_LABEL_ORIENTATION = "labeling:all:connectorLabel:orientation";

		public const string CONNECTOR_LABEL_REGION = "labeling:all:connectorLabel:region";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLabelingConstants()
		{
		}
	}
}
