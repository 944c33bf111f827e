/*
 * Integer status codes for service outcomes: 0 means success and -1 means not set. Small values
 * cover input, output, license and layout problems, and 80 and above cover communication,
 * configuration and internal failures. ERROR_CODE is a key string kept alongside them.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.service
{
	[SourceFile(null)]
	public class TSServiceErrorCodeConstants : java.lang.Object
	{
		public const int UNDEFINED = -1;
		public const int ALL_CORRECT = 0;
		public const int NO_INPUT_DATA = 1;
		public const int NO_OUTPUT_DATA = 3;
		public const int NO_LICENSE = 4;
		public const int LAYOUT_CANCELATION_ERROR = 5;
		public const int REMOTE_METHOD_INVOCATION_ERROR = 80;
		public const int GENERAL_COMMUNICATION_ERROR = 81;
		public const int INVALID_CONFIGURATION_ERROR = 82;
		public const int INTERNAL_ERROR = 99;
		public const string ERROR_CODE = "errorCode";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceErrorCodeConstants()
		{
		}
	}
}
