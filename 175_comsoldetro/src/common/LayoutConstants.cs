/*
 * Named numeric constants: int minimum, smallest positive double, minus one and ten.
 */
namespace com.soldetro.common
{
	public class LayoutConstants : object
	{
		public const int MinimumInt = -2147483648;
		public const double SmallestDouble = 4.9E-324;
		public const double NegativeOne = -1.0;
		public const double Ten = 10.0;
	}
}
