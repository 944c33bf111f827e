/*
 * Linear congruential generator: next advances the seed with wrapping int arithmetic and masks off
 * the sign bit. NextInt, NextDouble and Shuffle all draw from it.
 */
namespace com.soldetro.common
{
	public class LcgRandom : java.lang.Object
	{
		private static readonly int uniqueSeed;
		
		private int seed;
		
		private const double DOUBLE_UNIT = 4.656612873077393E-10;
		
		public LcgRandom(int seed)
		{
			this.seed = seed;
		}
		
		public virtual int NextInt(int numOfRandomNums)
		{
			// A zero or negative bound returns 0 without advancing the seed.
			if (numOfRandomNums <= 0)
			{
				return 0;
			}
			int i = next();
			
			int j = numOfRandomNums;
			
			return i % j;
		}
		
		private int next()
		{
			seed = seed * 1103515245 + 12345;
			return seed & 2147483647;
		}
		
		/// <summary>
		/// uniqueSeed is set once per process, so every instance built with this constructor yields
		/// the same sequence.
		/// </summary>
		public LcgRandom() : this(uniqueSeed)
		{
		}
		
		public virtual void Shuffle(object[] array, int arrayLength)
		{
			for (int j = 0; j < arrayLength; j++)
			{
				int i = NextInt(arrayLength - j) + j;
				
				object swapped = array[j];
				
				array[j] = array[i];
				
				array[i] = swapped;
			}
		}
		
		public virtual double NextDouble()
		{
			return next() * 4.656612873077393E-10;
		}
		
		static LcgRandom()
		{
			uniqueSeed = (int) (java.lang.System.currentTimeMillis() / 5L);
		}
	}
}
