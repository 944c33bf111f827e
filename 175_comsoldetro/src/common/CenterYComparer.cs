/*
 * Orders rectangles by ascending center Y for the vertical pass of the rectangle layout solver,
 * which hands it to a sorting pipeline. The stored solver reference is kept, but the comparison
 * reads only the two rectangles.
 */
namespace com.soldetro.common
{
	internal class CenterYComparer : object, global::java.util.Comparator
	{
		internal global::com.soldetro.common.RectangleLayoutSolver owner;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal CenterYComparer(global::com.soldetro.common.RectangleLayoutSolver b)
			: base()
		{
			this.owner = b;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			double firstY = ((global::com.soldetro.drawing.geometry.TSRect)first).getCenterY();
			double secondY = ((global::com.soldetro.drawing.geometry.TSRect)second).getCenterY();
			// Equal centers fall through both tests and count as a tie, and so does a NaN on
			// either side.
			if (firstY < secondY)
			{
				return -1;
			}
			if (secondY < firstY)
			{
				return 1;
			}
			return 0;
		}
		
		bool global::java.util.Comparator.equals(object b)
		{
			return ((object)this).Equals(b);
		}
	}
}
