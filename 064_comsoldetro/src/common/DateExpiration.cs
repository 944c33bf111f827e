/*
 * Holds one expiration date and checks it against the current time on every call to IsExpired; the
 * same date serves as the timestamp and is printed as milliseconds since the epoch.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.soldetro.common;

namespace com.soldetro.common
{
    [SourceFile(null)]
    [Implements(new string[] {"com.soldetro.common.ITimestamped"})]
    public sealed class DateExpiration : global::java.lang.Object, ITimestamped
    {
      private global::java.util.Date expirationDate;

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public DateExpiration(global::java.util.Date d)
      {
        this.expirationDate = d;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public bool IsExpired()
      {
        global::java.util.Date date = new global::java.util.Date();
		// A null date counts as expired; otherwise the date is expired only when now is strictly
		// after it, e.g. expiry at 1000 ms and now at 1000 ms gives false, now at 1001 ms gives
		// true.
		return this.expirationDate != null && !date.after(this.expirationDate) ? false : true;
      }

      public global::java.util.Date GetTimestamp()
      {
        return this.expirationDate;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public sealed override string toString()
      {
        // Prints the raw millisecond value, which needs a non-null date because getTime is called
        // on it.
        return new global::java.lang.StringBuilder().append("").append(this.expirationDate.getTime()).toString();
      }
    }
}
