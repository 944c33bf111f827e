// Stands in for the native host's NXIDevice. A pointer to it names a Host object (see NativeHeap).
using Host;

public unsafe struct NXIDevice
{
    /// <summary>The run-time class of devices (every project and library device derives from it).</summary>
    public static CRuntimeClass* GetThisClass()
    {
        return (CRuntimeClass*)NativeHeap.Ptr(HostClass.ElterixDevice);
    }
}
