/*
 * Holds the hull point list that ConvexHullAlgorithm sets at the end of Execute; it is null until
 * then.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	public class HullResult : com.soldetro.common.GraphObjectBase
	{
		private global::java.util.List points;

		public virtual global::java.util.List GetPoints()
		{
			return points;
		}

		public HullResult() : base()
		{
		}

		public virtual void SetPoints(global::java.util.List l)
		{
			points = l;
		}
	}
}
