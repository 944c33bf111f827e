/*
 * Lets long-running service code poll for thread interruption cheaply. isInterrupted checks the
 * current thread's interrupt flag only after more than checkInterval milliseconds have passed
 * since lastCheck, and throws TSServiceException with code 5 if the flag is set. lastCheck is
 * static, so every calling thread shares one timer.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.service;
using IKVM.Attributes;
using java.lang;
using Object = java.lang.Object;

namespace com.soldetro.util
{
	[SourceFile(null)]
	public class TSServiceInterruptHelper : Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.soldetro.service.TSServiceException"
		})]
		public static void isInterrupted()
		{
			// The time is captured before the check, and it becomes lastCheck only when no
			// interruption was found.
			long num = java.lang.System.currentTimeMillis();
			if (TSServiceInterruptHelper.intervalElapsed())
			{
				if (Thread.currentThread().isInterrupted())
				{
					int errorCode = 5;
					string message = "Layout thread has been interrupted.";
					throw new TSServiceException(errorCode, message);
				}
				TSServiceInterruptHelper.lastCheck = num;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool intervalElapsed()
		{
			// With lastCheck at 1000 and an interval of 500, this is true only from 1501 onward.
			return java.lang.System.currentTimeMillis() > TSServiceInterruptHelper.lastCheck + TSServiceInterruptHelper.checkInterval;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceInterruptHelper()
		{
		}

		private static long checkInterval = 500L;

		private static long lastCheck = java.lang.System.currentTimeMillis();
	}
}
