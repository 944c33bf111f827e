// Stands in for the host's functions on ATL::NativeHandle, a 4-byte holder of a managed string handed
// to the main frame with a posted message: made from a string (the slot holds a host string), and
// destroyed. Compiled into DxAPI.
using Host;

internal static unsafe partial class Module1
{
    internal static ATL.NativeHandle* ConstructNativeHandle(ATL.NativeHandle* handle, string text)
    {
        *(int*)handle = NativeHeap.NewString(text);
        return handle;
    }

    internal static void Destruct(ATL.NativeHandle* handle)
    {
        *(int*)handle = 0;
    }
}
