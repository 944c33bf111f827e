/*
 * Declares a late-bound COM event interface with a progress callback and an abort-polling
 * callback, plus delegate types matching each so .NET handlers can receive them.
 */
namespace CHILKATMHTLib
{
  using System;
  using System.Runtime.InteropServices;

  [ComImport, Guid("3625C62A-7109-4166-A4FC-09500FDD4993"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
  public interface _IChilkatMhtEvents
  {
    [DispId(1)]
    void PercentDone([In] int pctDone);
    [DispId(2)]
    void AbortCheck(out int abort);
  }

  [ComVisible(false)]
  public delegate void _IChilkatMhtEvents_PercentDoneEventHandler([In] int pctDone);

  [ComVisible(false)]
  public delegate void _IChilkatMhtEvents_AbortCheckEventHandler(out int abort);
}
