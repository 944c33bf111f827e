/*
 * Layout edge that casts its endpoints to LayoutNode2 and keeps a SpacedRange as its user object,
 * while clone carries lengthWeight over to the copy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.common {

	[Serializable]
	public sealed class LayoutEdge : com.soldetro.graph.TSEdge {
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeTypeInfo() {
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutNode2 GetSourceLayoutNode() {
			// Throws InvalidCastException when the source node is not a LayoutNode2.
			return (LayoutNode2)
			getSourceNode();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutNode2 GetTargetLayoutNode() {
			return (LayoutNode2)
			getTargetNode();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutEdge() {
		}


		protected LayoutEdge(SerializationInfo info, StreamingContext context) : base(info, context) {
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override object clone() {
			LayoutEdge copy = (LayoutEdge)
				base.clone();
			copy.lengthWeight = (double)lengthWeight;
			return copy;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpacedRange GetPayload() {
			return (SpacedRange)
			getUserObject();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPayload(SpacedRange range) {
			setUserObject(
				range
			);
		}


		private const long SerialVersionUid = 1L;

		/// <summary>
		/// Node whose payload limits NodeSpan.ComputeRanks folds into its rank bounds for every in-
		/// and out-edge, so it must be set before CreatePorts runs on either endpoint.
		/// </summary>
		internal LayoutNode2 ownerNode;

		internal double lengthWeight;
	}
}
