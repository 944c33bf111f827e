/*
 * String keys for general layout options: detection of components and disconnected nodes, each
 * with constant and proportional spacing, incremental compaction, node and edge attachment sides,
 * and embedded flags for nodes and edges.
 */
using System.Runtime.CompilerServices;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.layout
{
	[SourceFile("TSGeneralLayoutConstants.java")]
	public class TSGeneralLayoutConstants : Object
	{
		public const string DETECT_COMPONENTS = "layout:all:graph:detectComponents";

		public const string COMPONENT_SPACING_CONSTANT = "layout:all:graph:componentConstantSpacing";

		public const string COMPONENT_SPACING_PROPORTIONAL = "layout:all:graph:componentProportionalSpacing";

		public const string INCREMENTAL_COMPONENT_COMPACTION = "layout:all:graph:incrementalCompaction";

		public const string DETECT_DISCONNECTED_NODES = "layout:all:graph:detectDisconnectedNodes";

		public const string DISCONNECTED_NODES_SPACING_CONSTANT = "layout:all:graph:disconnectedNodesConstantSpacing";

		public const string DISCONNECTED_NODES_SPACING_PROPORTIONAL = "layout:all:graph:disconnectedNodesProportionalSpacing";

		/// <summary>
		/// Values for the attachment keys are the ATTACHMENT_SIDE bit masks in SynoFenConstants.
		/// </summary>
		public const string EDGE_SOURCE_ATTACHMENT = "all:all:edge:sourceAttachmentSide";

		public const string EDGE_TARGET_ATTACHMENT = "all:all:edge:targetAttachmentSide";

		/// <summary>
		/// Node attachment is a single key on the node, separate from the per-end edge keys above.
		/// </summary>
		public const string NODE_ATTACHMENT = "all:all:node:attachmentSide";

		public const string NODE_EMBEDDED = "layout:all:node:embedded";

		public const string EDGE_EMBEDDED = "layout:all:edge:embedded";

		/// <summary>
		/// The _OLD keys have hierarchical in the second segment where the current keys have all,
		/// so a value under an old key is a different entry from the current one.
		/// </summary>
		public const string NODE_EMBEDDED_OLD = "layout:hierarchical:node:embedded";

		public const string EDGE_EMBEDDED_OLD = "layout:hierarchical:edge:embedded";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSGeneralLayoutConstants()
		{
		}
	}
}
