using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;

namespace com.soldetro.drawing.geometry
{
	/// <summary>
	/// Mutable segment; its end points can be reset after construction.
	/// </summary>
	[Serializable]
	public class TSSegment : com.soldetro.drawing.geometry.TSConstSegment
	{
		/// <summary>Initializes a new instance of the <see cref="TSSegment"/> class.</summary>
		/// <param name="tscp1">The start point.</param>
		/// <param name="tscp2">The end point.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSegment(com.soldetro.drawing.geometry.TSConstPoint tscp1, com.soldetro.drawing.geometry.TSConstPoint tscp2) : base(tscp1, tscp2)
		{
		}
		
		/// <summary>Initializes a new instance of the <see cref="TSSegment"/> class.</summary>
		/// <param name="x1">The start x.</param>
		/// <param name="y1">The start y.</param>
		/// <param name="x2">The end x.</param>
		/// <param name="y2">The end y.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSegment(double x1, double y1, double x2, double y2) : base(x1, y1, x2, y2)
		{
		}
		
		/// <summary>Initializes a new instance of the <see cref="TSSegment"/> class.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSegment()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="TSSegment"/> class.</summary>
		/// <param name="serializationInfo">The serializationInfo<see cref="SerializationInfo"/></param>
		/// <param name="streamingContext">The streamingContext<see cref="StreamingContext"/></param>
		[HideFromJava]
		protected TSSegment(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
		{
		}

		/// <summary>Sets the end points of the segment.</summary>
		/// <param name="x1">The start x.</param>
		/// <param name="y1">The start y.</param>
		/// <param name="x2">The end x.</param>
		/// <param name="y2">The end y.</param>
		public virtual void setLine(double x1, double y1, double x2, double y2)
		{
			this.X1 = x1;
			this.Y1 = y1;
			this.X2 = x2;
			this.Y2 = y2;
		}

		/// <summary>Sets the end points of the segment.</summary>
		/// <param name="tsp1">The start point.</param>
		/// <param name="tsp2">The end point.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLine(com.soldetro.drawing.geometry.TSPoint tsp1, com.soldetro.drawing.geometry.TSPoint tsp2)
		{
			// Reads the coordinates once, so later changes to the points do not affect the
			// segment.
			this.setLine(tsp1.getX(), tsp1.getY(), tsp2.getX(), tsp2.getY());
		}
	}
}
