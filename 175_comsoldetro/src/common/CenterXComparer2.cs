/*
 * Orders rectangles by ascending center X for the horizontal pass of the rectangle layout solver,
 * which hands it to a sorting pipeline. The stored solver reference is kept, but the comparison
 * reads only the two rectangles.
 */
namespace com.soldetro.common
{
	internal class CenterXComparer2 : object, global::java.util.Comparator
	{
		internal global::com.soldetro.common.RectangleLayoutSolver owner;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal CenterXComparer2(global::com.soldetro.common.RectangleLayoutSolver b)
			: base()
		{
			this.owner = b;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			double firstX = ((global::com.soldetro.drawing.geometry.TSRect)first).getCenterX();
			double secondX = ((global::com.soldetro.drawing.geometry.TSRect)second).getCenterX();
			// Equal centers fall through both tests and count as a tie, and so does a NaN on
			// either side.
			if (firstX < secondX)
			{
				return -1;
			}
			if (secondX < firstX)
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
