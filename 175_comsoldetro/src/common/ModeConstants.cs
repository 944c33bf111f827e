/*
 * Groups integer mode and index constants. Values repeat across groups; for example, BinaryMode1,
 * TernaryMode1, ExtendedMode1 and Index1 are all 1, so a value alone does not show its group.
 * NoIndex is -1, outside every other group.
 */
namespace com.soldetro.common
{
    public class ModeConstants : java.lang.Object
    {
		public const int BinaryMode0 = 0;

		public const int BinaryMode1 = 1;

		public const int TernaryMode0 = 0;

		public const int TernaryMode1 = 1;

		public const int TernaryMode2 = 2;

		public const int ExtendedMode0 = 0;

		public const int ExtendedMode1 = 1;

		public const int ExtendedMode2 = 2;

		public const int ExtendedMode3 = 3;

		public const int ExtendedMode4 = 4;

		public const int ExtendedMode5 = 5;

		public const int ExtendedMode6 = 6;

		public const int ExtendedMode7 = 7;

		public const int ExtendedMode8 = 8;

		public const int NoIndex = -1;

		public const int Index0 = 0;

		public const int Index1 = 1;

		public const int Index2 = 2;

		public const int Index3 = 3;

		public ModeConstants()
		{
		}
    }
}
