/*
 * Empty subclass of iph80a that inherits its finalizer and empty Dispose.
 */
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class iph80f : iph80a
  {
  }

}
