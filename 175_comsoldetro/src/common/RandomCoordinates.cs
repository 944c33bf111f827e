namespace com.soldetro.common
{
	/// <summary>
	/// The random numbers of the layouts: Java's generator (a seed gives the same sequence each
	/// time), with nextDouble() for a number in [0, 1), nextInt(n) for a whole number below n,
	/// Shuffle(items, count) to shuffle the first count items, and NextCoordinate(extent) for a position in [0, extent).
	/// </summary>
	public class RandomCoordinates : java.util.Random
	{
		public RandomCoordinates()
		{
		}

		public RandomCoordinates(long seed) : base(seed)
		{
		}

		public virtual void Shuffle(object[] items, int count)
		{
			for (int i = count - 1; i > 0; i--)
			{
				int j = this.nextInt(i + 1);
				object swap = items[i];
				items[i] = items[j];
				items[j] = swap;
			}
		}

		public virtual double NextCoordinate(double extent)
		{
			return this.nextDouble() * extent;
		}
	}
}
