using System.Collections.Generic;

namespace com.soldetro.common
{
	/// <summary>
	/// The options for spreading rectangles.
	/// </summary>
	public class SpreadOptions : GraphObjectBase
	{
		/// <summary>
		/// The scale. 
		/// Defaults to 1.0.
		/// </summary>
		private double scale = 1.0;


		/// <summary>
		/// The rectangles to lay out.
		/// </summary>
		private java.util.List rectangles;

		public virtual void SetRectangles(java.util.List l)
		{
			rectangles = l;
		}
		/// <summary>
		/// The scale is used as fixed padding by RectangleOverlapRemover.
		/// </summary>
		public virtual void SetScale(double d)
		{
			scale = d;
		}

		public virtual java.util.List GetRectangles()
		{
			return rectangles;
		}

		public virtual double GetScale()
		{
			return scale;
		}
	}

}
