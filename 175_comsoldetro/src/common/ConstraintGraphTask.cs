/*
 * Turns two constraint graphs into constraints on a ConstraintSystem when Supports is called. Each
 * graph edge becomes a plain pair constraint if its weight is undefined, or an inequality using
 * its weight otherwise. GetSegment maps each end node to a segment: either one the system creates
 * for the node, possibly pinned to a side coordinate of a shape, or a side of the node's own
 * shape. HorizontalGraph is processed with Orientation.Horizontal and VerticalGraph with
 * Orientation.Vertical.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"com.soldetro.common.ILayoutOption"
	})]
	public class ConstraintGraphTask : java.lang.Object, ILayoutOption
	{
		internal ConstraintGraph HorizontalGraph;

		internal ConstraintGraph VerticalGraph;

		// For weighted edges the current geometry is checked first: slack is target minus source
		// cross coordinate plus the system's scale. Example: source 10, target 25, scale 1 and
		// weight 20 give slack 16 < 20; if both segments have endpoint pairs this throws
		// TSServiceException, otherwise the inequality is still added with the weight as both
		// bounds.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void AddConstraints(ConstraintSystem layoutService, ConstraintGraph cGraph, Orientation orientation)
		{
			java.util.Iterator iterator = cGraph.edges().iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				ConstraintEdge constraintEdge = (ConstraintEdge)iterator.next();
				EditableSegment sourceSegment = ConstraintGraphTask.GetSegment(layoutService, (ConstraintNode)constraintEdge.getSourceNode(), orientation);
				EditableSegment targetSegment = ConstraintGraphTask.GetSegment(layoutService, (ConstraintNode)constraintEdge.getTargetNode(), orientation);
				if (constraintEdge.IsWeightUndefined())
				{
					layoutService.AddPairConstraint(sourceSegment, targetSegment);
				}
				else
				{
					double tolerance = layoutService.Scale();
					double weight = constraintEdge.GetWeight();
					double slack = targetSegment.GetCrossCoord() - sourceSegment.GetCrossCoord() + tolerance;
					if (slack < weight)
					{
						if (sourceSegment.GetEndpointPair() != null && targetSegment.GetEndpointPair() != null)
						{
							string message = new java.lang.StringBuilder().append("Bad edge router input: Initial geometry does not satisfy consrtaint graph. Edge length = ").append(weight).append(" actual distance = ").append(targetSegment.GetCrossCoord() - sourceSegment.GetCrossCoord()).toString();
							throw new TSServiceException(message);
						}
					}
					layoutService.AddInequality(sourceSegment, targetSegment, weight, weight);
				}
			}
		}

		// Returns null for a null node or an unlisted node type. Free nodes, and nodes whose
		// drawing node has no shape in the system, get their segment from GetOrCreateConstraint; a
		// user object pair of drawing node and side code then sets its cross coordinate from that
		// shape's side. Any other node uses its shape's own side, codes 1 to 4 picking the first,
		// third, second and fourth side.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static EditableSegment GetSegment(ConstraintSystem layoutService, ConstraintNode node, Orientation orientation)
		{
			EditableSegment result;
			if (node != null)
			{
				if (node.IsFree() || layoutService.FindNode(node.GetDrawingNode()) == null)
				{
					result = layoutService.GetOrCreateConstraint(node);
					if (((PrinoVanObject)node).getUserObject() != null)
					{
						RectangularShape shape = (RectangularShape)layoutService.FindNode((TSDNode)((TSPair)((PrinoVanObject)node).getUserObject()).getFirstObject());
						// A side code outside 1 to 4 leaves the cross coordinate at 0.
						double crossCoord = 0f;
						switch (((java.lang.Number)((TSPair)((PrinoVanObject)node).getUserObject()).getSecondObject()).intValue())
						{
						case 1:
							crossCoord = (double)shape.GetFirstSideCoordinate();
							break;
						case 2:
							crossCoord = (double)shape.GetThirdSideCoordinate();
							break;
						case 3:
							crossCoord = (double)shape.GetSecondSideCoordinate();
							break;
						case 4:
							crossCoord = (double)shape.GetFourthSideCoordinate();
							break;
						}
						result.SetCrossCoord(crossCoord);
					}
					// A still-undefined orientation defaults to Up for horizontal graphs and Right
					// for vertical ones.
					if (result != null && !result.GetOrientation().IsDefined())
					{
						if (orientation == Orientation.Horizontal)
						{
							result.SetOrientation(Direction.Up);
						}
						else
						{
							result.SetOrientation(Direction.Right);
						}
					}
				}
				else
				{
					RectangularShape shape = (RectangularShape)layoutService.FindNode(node.GetDrawingNode());
					switch (node.getType())
					{
					case 1:
						result = shape.GetFirstSide();
						break;
					case 2:
						result = shape.GetThirdSide();
						break;
					case 3:
						result = shape.GetSecondSide();
						break;
					case 4:
						result = shape.GetFourthSide();
						break;
					default:
						result = null;
						break;
					}
				}
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintGraphTask(ConstraintGraph verticalConstraintGraph, ConstraintGraph horizontalConstraintGraph)
		{
			this.HorizontalGraph = verticalConstraintGraph;
			this.VerticalGraph = horizontalConstraintGraph;
		}

		public virtual string GetName()
		{
			return "Constriaint graph";
		}

		// Adds the constraints of both graphs as a side effect and always returns true; a null
		// graph is skipped.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Supports(ConstraintSystem layoutService)
		{
			TSServiceInterruptHelper.isInterrupted();
			if (this.HorizontalGraph != null)
			{
				ConstraintGraphTask.AddConstraints(layoutService, this.HorizontalGraph, Orientation.Horizontal);
			}
			if (this.VerticalGraph != null)
			{
				ConstraintGraphTask.AddConstraints(layoutService, this.VerticalGraph, Orientation.Vertical);
			}
			return true;
		}
	}
}
