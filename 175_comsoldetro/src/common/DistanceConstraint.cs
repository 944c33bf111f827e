/*
 * Stores four oriented segments and a separation, and registers them with a SpacingModel as a
 * four-way cluster when asked about the orientation of its first segment. For any other
 * orientation it adds nothing, and GetOrientation reports that same first-segment orientation.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	public class DistanceConstraint : OrientationRule
	{
		private OrientedSegment firstNode;

		private OrientedSegment secondNode;

		private OrientedSegment thirdNode;

		private OrientedSegment fourthNode;

		private double separation;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DistanceConstraint(OrientedSegment node, OrientedSegment shiftedNode, OrientedSegment relativeNode, OrientedSegment incidentNode, double overhang)
		{
			this.firstNode = node;
			this.secondNode = shiftedNode;
			this.thirdNode = relativeNode;
			this.fourthNode = incidentNode;
			this.separation = overhang;
		}

		public virtual OrientedSegment FirstNode()
		{
			return this.firstNode;
		}

		public virtual OrientedSegment SecondNode()
		{
			return this.secondNode;
		}

		public virtual OrientedSegment ThirdNode()
		{
			return this.thirdNode;
		}

		public virtual OrientedSegment FourthNode()
		{
			return this.fourthNode;
		}

		public virtual double Separation()
		{
			return this.separation;
		}

		/// <summary>
		/// Returns true only when the first segment's orientation node equals the requested
		/// orientation, and in that case the cluster is added before returning; each such call adds
		/// it again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Accepts(SpacingModel model, Orientation orientation)
		{
			int accepted = 0;
			if (this.FirstNode().GetOrientationNode() == orientation)
			{
				accepted = 1;
				model.AddFourWayCluster(this.FirstNode(), this.SecondNode(), this.ThirdNode(), this.FourthNode(), this.separation);
			}
			return accepted != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Orientation GetOrientation()
		{
			return this.FirstNode().GetOrientationNode();
		}
	}
}
