using com.soldetro.service;
using java.util;

namespace com.soldetro.common
{
	/// <summary>
	/// The options for the constraint layout.
	/// </summary>
	public class ConstraintLayoutOptions : LayoutSettings2
	{
		private OrthogonalConnectorRouter primaryLayout;
		private OrthogonalConnectorRouter secondaryLayout;
		/// <summary>
		/// Defaults to true, which makes AttachVirtualRoot add no root unless the caller clears it.
		/// </summary>
		private bool rotated = true;
		/// <summary>
		/// Defaults to true, so constraints are linked unless the caller turns this off.
		/// </summary>
		private bool hasConstraints = true;
		/// <summary>
		/// Defaults to false; ConstraintLayout passes the inverse of this flag as its Rotated
		/// setting.
		/// </summary>
		private bool initialized = false;

		public ConstraintLayoutOptions(com.soldetro.drawing.TSDGraph tsdg, com.soldetro.service.TSConstraintManager tscm) : base(tsdg, tscm)
		{
		}

		/// <summary>
		/// Sets the primary layout.
		/// </summary>
		public virtual void SetPrimaryLayout(OrthogonalConnectorRouter tssea)
		{
			primaryLayout = tssea;
		}

		/// <summary>
		/// Sets the secondary layout.
		/// </summary>
		public virtual void SetSecondaryLayout(OrthogonalConnectorRouter tssea)
		{
			secondaryLayout = tssea;
		}

		/// <summary>
		/// Gets the rotated flag.
		/// </summary>
		public override bool Rotated()
		{
			return rotated;
		}

		/// <summary>
		/// Sets the rotated flag.
		/// </summary>
		public override void Rotated(bool b)
		{
			rotated = b;
		}

		/// <summary>
		/// Gets the primary layout.
		/// </summary>
		public virtual OrthogonalConnectorRouter GetPrimaryLayout()
		{
			return primaryLayout;
		}

		/// <summary>
		/// Gets the secondary layout.
		/// </summary>
		public virtual OrthogonalConnectorRouter GetSecondaryLayout()
		{
			return secondaryLayout;
		}

		/// <summary>
		/// Returns whether constraints are taken into account.
		/// </summary>
		public virtual bool HasConstraints()
		{
			return hasConstraints;
		}

		/// <summary>
		/// Returns the initialized flag.
		/// </summary>
		public virtual bool IsInitialized()
		{
			return initialized;
		}

		/// <summary>
		/// Sets whether constraints are taken into account.
		/// </summary>
		public virtual void SetHasConstraints(bool b)
		{
			hasConstraints = b;
		}

		/// <summary>
		/// Sets the initialized flag.
		/// </summary>
		public virtual void SetInitialized(bool b)
		{
			initialized = b;
		}
	}

}
