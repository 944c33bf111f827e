/*
 * Orders connectors by owner ID, then by the side from ConnectorOrderLayout.GetConnectorSide, then
 * by position on that side. For two connectors on the same side, it also swaps their centers when
 * straight lines to their targets would cross; each target is the connector's user object, read as
 * a point. Sorting with this comparator therefore moves connectors as well as ordering them.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

namespace com.soldetro.common
{
	
	[Implements(new string[] { "java.util.Comparator" })]
	public class ConnectorComparator : global::java.lang.Object, global::java.util.Comparator
	{
		/// <summary>Initializes a new instance of the <see cref="ConnectorComparator"/> class.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectorComparator()
		{
		}
		
		/// <summary>Compares two connectors by owner, side and position; swaps their centers when their targets would cross.</summary>
		/// <param name="obj1">The first connector.</param>
		/// <param name="obj2">The second connector.</param>
		/// <returns>A negative or positive number.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			global::com.soldetro.drawing.TSConnector firstConnector = (global::com.soldetro.drawing.TSConnector)obj1;
			global::com.soldetro.drawing.TSConnector secondConnector = (global::com.soldetro.drawing.TSConnector)obj2;
			// The user object must be a TSConstPoint, or this cast fails.
			global::com.soldetro.drawing.geometry.TSConstPoint firstTarget = (global::com.soldetro.drawing.geometry.TSConstPoint)firstConnector.getUserObject();
			global::com.soldetro.drawing.geometry.TSConstPoint secondTarget = (global::com.soldetro.drawing.geometry.TSConstPoint)secondConnector.getUserObject();
			int result;
			// Owner IDs decide first, and equal IDs fall through to the side check.
			if (firstConnector.getOwner().getID() < secondConnector.getOwner().getID())
			{
				result = -1;
			}
			else if (firstConnector.getOwner().getID() <= secondConnector.getOwner().getID())
			{
				int firstSide = global::com.soldetro.common.ConnectorOrderLayout.GetConnectorSide(firstConnector);
				int secondSide = global::com.soldetro.common.ConnectorOrderLayout.GetConnectorSide(secondConnector);
				if (firstSide < secondSide)
				{
					result = -1;
				}
				else if (firstSide <= secondSide)
				{
					global::com.soldetro.drawing.geometry.TSConstPoint firstCenter = new global::com.soldetro.drawing.geometry.TSConstPoint(firstConnector.getCenter());
					global::com.soldetro.drawing.geometry.TSConstPoint secondCenter = new global::com.soldetro.drawing.geometry.TSConstPoint(secondConnector.getCenter());
					// All three vectors start at the first connector's center: one to its target,
					// one to the second center and one to the second target.
					global::com.soldetro.drawing.geometry.TSConstPoint firstOffset = new global::com.soldetro.drawing.geometry.TSConstPoint(firstTarget.getX() - firstCenter.getX(), firstTarget.getY() - firstCenter.getY());
					global::com.soldetro.drawing.geometry.TSConstPoint centerOffset = new global::com.soldetro.drawing.geometry.TSConstPoint(secondCenter.getX() - firstCenter.getX(), secondCenter.getY() - firstCenter.getY());
					global::com.soldetro.drawing.geometry.TSConstPoint secondOffset = new global::com.soldetro.drawing.geometry.TSConstPoint(secondTarget.getX() - firstCenter.getX(), secondTarget.getY() - firstCenter.getY());
					// The two cross products show which side of the line from the first center to
					// its target the second center and the second target lie on.
					double firstCross = (double)(firstOffset.getX() * centerOffset.getY() - centerOffset.getX() * firstOffset.getY());
					double secondCross = (double)(firstOffset.getX() * secondOffset.getY() - secondOffset.getX() * firstOffset.getY());
					double tolerance = 0.1;
					// Opposite signs mean the second connector and its target straddle that line,
					// so their links would cross; the 0.1 margin keeps near-collinear cases from
					// swapping. Example: first center (0,0) with target (0,10), and second center
					// (10,0) with target (-5,10), give -100 × 50, so the centers swap.
					if (firstCross * secondCross < -tolerance)
					{
						global::com.soldetro.drawing.geometry.TSConstPoint swapCenter = new global::com.soldetro.drawing.geometry.TSConstPoint(firstConnector.getCenter());
						firstConnector.setCenter(secondConnector.getCenter());
						secondConnector.setCenter(swapCenter);
						// After the swap the second connector sits at the old first center, so the
						// offset is reversed to match. In the example it becomes (-10,0).
						centerOffset = new global::com.soldetro.drawing.geometry.TSConstPoint(-centerOffset.getX(), -centerOffset.getY());
					}
					// Order follows x + y of the offset, so the example's -10 gives -1. A zero
					// offset, including a connector compared with itself, also gives -1, because
					// no branch returns 0.
					if (centerOffset.getX() + centerOffset.getY() > 0)
					{
						result = 1;
					}
					else
					{
						result = -1;
					}
				}
				else
				{
					result = 1;
				}
			}
			else
			{
				result = 1;
			}
			return result;
		}
		[HideFromJava]
		bool global::java.util.Comparator.equals(object obj) => global::java.lang.Object.instancehelper_equals(this, obj);
	}
}
