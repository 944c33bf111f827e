namespace com.soldetro.common
{
	/// <summary>
	/// The options for an adjustment step.
	/// </summary>
	public class AdjustmentOptions : GraphObjectBase
	{
		/// <summary>
		/// The tolerance.
		/// </summary>
		private double tolerance;

		/// <summary>
		/// The items to adjust.
		/// </summary>
		private java.util.List targetItems;
		/// <summary>
		/// Defaults to true, so a new options object is enabled until it is turned off.
		/// </summary>
		private bool enabled = true;

		/// <summary>
		/// Sets the tolerance.
		/// </summary>
		public virtual void SetTolerance(double d)
		{
			// The tolerance is only stored here and defaults to 0.
			tolerance = d;
		}
		/// <summary>
		/// Sets the items to adjust.
		/// </summary>
		public virtual void SetTargetItems(java.util.List l)
		{
			// Stored by reference; the list stays null until it is set.
			targetItems = l;
		}
		/// <summary>
		/// Sets whether the adjustment is enabled.
		/// </summary>
		public virtual void SetEnabled(bool b)
		{
			enabled = b;
		}

		public virtual double GetTolerance()
		{
			return tolerance;
		}
		public virtual java.util.List GetTargetItems()
		{
			return targetItems;
		}

		/// <summary>
		/// Returns whether the adjustment is enabled.
		/// </summary>
		public virtual bool IsEnabled()
		{
			return enabled;
		}
	}

}
