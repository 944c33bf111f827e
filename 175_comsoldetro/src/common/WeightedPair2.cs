/*
 * Holds two integer bounds and a double weight; the parameterless constructor leaves all three at
 * zero.
 */
namespace com.soldetro.common
{
	public sealed class WeightedPair2 : java.lang.Object
	{
		internal int Low;

		internal int High;

		internal double Weight;

		internal WeightedPair2(int low, int high, double weight)
		{
			Low = low;
			High = high;
			Weight = weight;
		}

		internal WeightedPair2()
		{
		}
	}
}
