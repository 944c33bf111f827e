/*
 * Disposable base whose finalizer calls the virtual Dispose, empty here; static a is true off
 * Win32NT.
 */
using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class iph80a : IDisposable
  {
    protected static bool a = !(Environment.OSVersion.Platform == PlatformID.Win32NT);

    ~iph80a()
    {
      Dispose();
    }

    public virtual void Dispose()
    {
    }
  }
}
