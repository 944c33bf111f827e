/*
 * Pairs a LayoutMetrics with a weight; the fields start as null and 0.
 */
namespace com.soldetro.common
{
	public class WeightedItem : java.lang.Object
	{
		internal LayoutMetrics Metrics;

		internal double Weight;

		public WeightedItem()
		{
		}
	}
}
