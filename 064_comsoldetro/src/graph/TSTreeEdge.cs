/*
 * An edge that connects only while its graph stays a forest: the target must be a root and must
 * not be the root of the source's tree. Changing either end of a connected edge disconnects it,
 * swaps the end and connects again under the same checks.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;
using java.lang;
using java.util;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace com.soldetro.graph
{
	[SourceFile(null)]
	[Serializable]
	public class TSTreeEdge : TSEdge
	{
		private const long serialVersionUID = 1450561510040524089L;

		public static void EnsureInitialized()
		{
		}

		public override void setSourceNode(TSNode tsn)
		{
			// If the new end fails connect's checks, the edge is left disconnected.
			bool flag = isConnected();
			disconnect();
			base.setSourceNode(tsn);
			if (flag)
			{
				connect();
			}
		}

		public override void setTargetNode(TSNode tsn)
		{
			bool flag = isConnected();
			disconnect();
			base.setTargetNode(tsn);
			if (flag)
			{
				connect();
			}
		}

		protected internal override void connect()
		{
			if (!isConnected() && canConnect(SourceNode) && canConnect(TargetNode))
			{
				TSNode tSNode = SourceNode;
				// Follows inEdge() up to the root of the source's tree. Example: with A -> B,
				// connecting B -> A fails because A is both the target and B's root.
				while (!tSNode.isRoot())
				{
					tSNode = tSNode.inEdge().getSourceNode();
				}
				if (TargetNode.isRoot() && tSNode != TargetNode)
				{
					base.connect();
				}
			}
		}

		protected internal override void finalize()
		{
		}

		public override void dispose()
		{
		}

		[HideFromJava]
		static TSTreeEdge()
		{
			TSEdge.EnsureStaticInit();
		}

		[HideFromJava]
		protected TSTreeEdge(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected internal TSTreeEdge() { GC.KeepAlive(this); }
	}
}
