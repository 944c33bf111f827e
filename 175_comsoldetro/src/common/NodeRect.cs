/*
 * Pairs a rectangle's bounds with the drawing node they came from. Code that handles plain
 * rectangles can test for NodeRect and recover the node, as the owner-distance sweep does.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;

namespace com.soldetro.common {
	[Serializable]
	public class NodeRect : com.soldetro.drawing.geometry.TSConstRect {
		private com.soldetro.drawing.TSDNode node;

		/// <summary>
		/// The body is empty; calling it forces the static constructor, and so the base type's
		/// static setup, to run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeType() {
		}

		public virtual com.soldetro.drawing.TSDNode GetDNode() {
			return node;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeRect(com.soldetro.drawing.geometry.TSConstRect tscr, com.soldetro.drawing.TSDNode tsdn) : base(tscr) {
			node = tsdn;
		}

		static NodeRect() {
			com.soldetro.drawing.geometry.TSConstRect.RunStaticInit();
		}

		protected NodeRect(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}
}
