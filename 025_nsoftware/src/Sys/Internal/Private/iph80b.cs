/*
 * Exception whose message is iph80d.a(): the system text for the last Win32 error.
 */
using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class iph80b : Exception
  {
    private int errorCode = 0;
    public iph80b() : base(iph80d.a())
    {
    }
  }
}
