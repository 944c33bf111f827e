/*
 * Holds named integer constants: status values returned by algorithm steps, plus small mode,
 * phase, level and channel numbers. ShortestPathAlgorithm3 returns 0, 1, 3, 5 and 8 from GetStatus
 * and 17, 18 and 99 from Compute. Those are the values named here StatusOk, StatusNoInput,
 * StatusNoLabels, StatusOwnerMismatch, StatusNoStartNode, StatusNegativeCost, StatusNegativeCycle
 * and StatusUnsupported.
 */
using System;
using IKVM.Attributes;
using ikvm.@internal;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class StatusCodes : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StatusCodes()
		{
		}
		
		/// <summary>
		/// Zero is how the fallback chain in Compute recognises success; any other value triggers
		/// the next method.
		/// </summary>
		public const int StatusOk = 0;
		
		public const int StatusNoInput = 1;
		
		public const int StatusNoLabels = 3;
		
		public const int StatusOwnerMismatch = 5;
		
		public const int StatusCode6 = 6;
		
		public const int StatusCode7 = 7;
		
		public const int StatusNoStartNode = 8;
		
		public const int StatusCode9 = 9;
		
		public const int StatusCode10 = 10;
		
		public const int StatusCode11 = 11;
		
		public const int StatusCode12 = 12;
		
		public const int StatusCode13 = 13;
		
		public const int StatusCode14 = 14;
		
		public const int StatusCode15 = 15;
		
		public const int StatusCode16 = 16;
		
		public const int StatusNegativeCost = 17;
		
		public const int StatusNegativeCycle = 18;
		
		public const int StatusCode19 = 19;
		
		public const int StatusCode20 = 20;
		
		public const int StatusCode21 = 21;
		
		public const int StatusCode22 = 22;
		
		public const int StatusCode23 = 23;
		
		public const int StatusCode26 = 26;
		
		public const int StatusCode27 = 27;
		
		public const int StatusCode28 = 28;
		
		public const int StatusCode29 = 29;
		
		public const int StatusCode30 = 30;
		
		public const int StatusCode31 = 31;
		
		public const int StatusCode32 = 32;
		
		public const int StatusCode33 = 33;
		
		public const int StatusCode34 = 34;
		
		public const int StatusUnsupported = 99;
		
		public const int ModeZero = 0;
		
		public const int ModeOne = 1;
		
		public const int ModeTwo = 2;
		
		/// <summary>
		/// ModeAlternateOne and ModeAlternateTwo equal ModeOne and ModeTwo, so comparisons against
		/// either name give the same result.
		/// </summary>
		public const int ModeAlternateOne = 1;
		
		public const int ModeAlternateTwo = 2;
		
		public const int ModeThree = 3;
		
		public const int PhaseZero = 0;
		
		public const int PhaseOne = 1;
		
		public const int PhaseTwo = 2;
		
		public const int LevelZero = 0;
		
		public const int LevelOne = 1;
		
		public const int LevelTwo = 2;
		
		public const int LevelThree = 3;
		
		public const int LevelFour = 4;
		
		public const int ChannelZero = 0;
		
		public const int ChannelOne = 1;
		
		public const int ChannelTwo = 2;
		
		/// <summary>
		/// -1 is the only negative value here, so it cannot be mistaken for any other constant in
		/// this class.
		/// </summary>
		public const int NoLimit = -1;
	}
}
