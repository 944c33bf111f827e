/*
 * A rectangle that also keeps the LabelBox it was made for, returned by GetShape.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	[global::System.Serializable]
	public class ShapeBounds : com.soldetro.drawing.geometry.TSConstRect
	{
		private com.soldetro.common.LabelBox labelBox;

		public ShapeBounds(com.soldetro.drawing.geometry.TSConstRect tscr, com.soldetro.common.LabelBox box) : base(tscr)
		{
			this.labelBox = box;
		}

		public virtual com.soldetro.common.LabelBox GetShape()
		{
			return labelBox;
		}

		/// <summary>
		/// Deserialization restores only the rectangle, and labelBox is left null.
		/// </summary>
		protected ShapeBounds(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
