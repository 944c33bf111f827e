/*
 * BendNode is a zero-size box at one point, parented to a MarginFrameNode. GetSourcePath and
 * GetTargetPath create one when the endpoint's element reports visible. Its overrides always
 * report it as not locked, valid, active, visible or ready, at level 4.
 */
using System;
using com.soldetro.drawing.geometry;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class BendNode : TBox
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BendNode(double x, double y, MarginFrameNode owner)
			: base(new TSConstRect(x, y, x, y))
		{
			((PathShape)this).Payload = null;
			this.Size = new TSSize(0.0, 0.0);
			((PathShape)this).Status = 2;
			this.Owner2 = owner;
			this.SetParent(owner);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Apply(ConstraintSystem system)
		{
			base.Apply(system);
		}

		public override void Accept(EdgeRoutingParams parameters)
		{
			// Always clears Environment to zero and ignores the parameters.
			this.Environment = 0f;
		}

		public override bool IsLocked()
		{
			return false;
		}

		public override bool IsValid2()
		{
			return false;
		}

		public override int GetLevel()
		{
			return 4;
		}

		public override bool IsActive()
		{
			return false;
		}

		public override bool IsVisible()
		{
			return false;
		}

		public override bool IsReady()
		{
			return false;
		}
	}
}
