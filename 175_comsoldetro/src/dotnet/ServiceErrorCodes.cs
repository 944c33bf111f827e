/*
 * Extends the base service error code constants with further numeric codes from 5 through 34, one
 * constant per value.
 */
using System;
namespace com.soldetro.dotnet
{
    public class ServiceErrorCodes : com.soldetro.service.TSServiceErrorCodeConstants
    {
        public const int ErrorCode5 = 5;
		
        public const int ErrorCode6 = 6;
		
        public const int ErrorCode7 = 7;
		
        public const int ErrorCode8 = 8;

        public const int ErrorCode9 = 9;

        public const int ErrorCode10 = 10;

        public const int ErrorCode11 = 11;
        
        [Obsolete]
        public const int ObsoleteErrorCode11 = 11;

        public const int ErrorCode12 = 12;

        public const int ErrorCode13 = 13;
		
        public const int ErrorCode14 = 14;
		
        public const int ErrorCode15 = 15;
		
        public const int ErrorCode16 = 16;
		
        public const int ErrorCode17 = 17;
		
        public const int ErrorCode18 = 18;
		
        public const int ErrorCode19 = 19;
		
        public const int ErrorCode20 = 20;
		
        public const int ErrorCode21 = 21;
		
        public const int ErrorCode22 = 22;
		
        public const int ErrorCode23 = 23;
		
        public const int ErrorCode24 = 24;
		
        public const int ErrorCode25 = 25;
		
        public const int ErrorCode26 = 26;
		
        public const int ErrorCode27 = 27;
		
        public const int ErrorCode28 = 28;
		
        public const int ErrorCode29 = 29;
		
        public const int ErrorCode30 = 30;

        public const int ErrorCode31 = 31;
		
        public const int ErrorCode32 = 32;

        public const int ErrorCode33 = 33;
		
        public const int ErrorCode34 = 34;

        public ServiceErrorCodes()
        {
        }
    }
}
