/*
 * Provides one static check that turns a pending thread interrupt into a TSServiceException with
 * code 5.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.soldetro.service;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public class InterruptGuard : global::java.lang.Object
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
	  public InterruptGuard()
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public static void ThrowIfInterrupted()
      {
        // Thread.interrupted clears the interrupt status, so after this throws, a second call
        // returns normally unless the thread is interrupted again.
        if (global::java.lang.Thread.interrupted())
        {
          int num = 5;
          throw new TSServiceException(num);
        }
      }
     }
}
