namespace com.soldetro.common
{
	/// <summary>
	/// The spreading options with a horizontal and a vertical gap.
	/// </summary>
	public class ExtendedSpreadOptions : SpreadOptions
	{
		/// <summary>
		/// The horizontal gap.
		/// Defaults to 1.0.
		/// </summary>
		private double horizontalGap = 1.0;

		/// <summary>
		/// The vertical gap.
		/// </summary>
		private double verticalGap;

		/// <summary>
		/// RectangleOverlapRemover reads this value as the cell height-to-width ratio; 0 gives
		/// zero-height cells.
		/// </summary>
		public virtual void SetHorizontalGap(double d)
		{
			horizontalGap = d;
		}

		/// <summary>
		/// Defaults to 0; RectangleOverlapRemover uses it as padding relative to each rectangle's
		/// size.
		/// </summary>
		public virtual void SetVerticalGap(double d)
		{
			verticalGap = d;
		}

		public virtual double GetHorizontalGap()
		{
			return horizontalGap;
		}

		public virtual double GetVerticalGap()
		{
			return verticalGap;
		}
	}

}
