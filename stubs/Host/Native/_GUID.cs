// Stands in for the native host's Win32 GUID.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct _GUID
{
}
