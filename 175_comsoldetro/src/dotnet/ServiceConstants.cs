/*
 * Holds integer codes: operations numbered 0 to 23, four option groups whose values overlap one
 * another, and Undefined.
 */
namespace com.soldetro.dotnet
{
	public class ServiceConstants : object
	{
		/// <summary>
		/// Each value equals its suffix; MinimumSpanningTreeInput passes 14 to SetOperation, which
		/// is the value of Operation14.
		/// </summary>
		public const int Operation0 = 0;

		public const int Operation1 = 1;

		public const int Operation2 = 2;

		public const int Operation3 = 3;

		public const int Operation4 = 4;

		public const int Operation5 = 5;

		public const int Operation6 = 6;

		public const int Operation7 = 7;

		public const int Operation8 = 8;

		public const int Operation9 = 9;

		public const int Operation10 = 10;

		public const int Operation11 = 11;

		public const int Operation12 = 12;

		public const int Operation13 = 13;

		public const int Operation14 = 14;

		public const int Operation15 = 15;

		public const int Operation16 = 16;

		public const int Operation17 = 17;

		public const int Operation18 = 18;

		public const int Operation19 = 19;

		public const int Operation20 = 20;

		public const int Operation21 = 21;

		public const int Operation22 = 22;

		public const int Operation23 = 23;

		/// <summary>
		/// Groups A, B and D start at 0, but group C starts at 1, so 0 is not a group C value.
		/// Equal numbers from different groups can only be told apart by where they are used.
		/// </summary>
		public const int GroupA0 = 0;

		public const int GroupA1 = 1;

		public const int GroupA2 = 2;

		public const int GroupA3 = 3;

		public const int GroupA4 = 4;

		public const int GroupB0 = 0;

		public const int GroupB1 = 1;

		public const int GroupB2 = 2;

		public const int GroupC1 = 1;

		public const int GroupC2 = 2;

		public const int GroupC3 = 3;

		public const int GroupD0 = 0;

		public const int GroupD1 = 1;

		public const int GroupD2 = 2;

		/// <summary>
		/// At -1 it lies outside every operation and group range, so it cannot clash with any of
		/// the codes above.
		/// </summary>
		public const int Undefined = -1;

		public ServiceConstants()
		{
		}
	}
}
