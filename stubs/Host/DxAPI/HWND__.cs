// Stands in for a Win32 window handle of the host; the stand-in has no windows.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct HWND__
{
}
