// Stands in for the flat functions of the native host's ElterixApi that managed code calls with
// plain handles: run-time class checks.
using System;
using Host;

public static unsafe class ElterixApi
{
    public static int ElterixBaseIsKindOf(IntPtr obj, IntPtr cls)
    {
        HostClass objClass = NativeHeap.ClassOf((void*)obj);
        HostClass wanted = NativeHeap.Get<HostClass>((void*)cls);
        return objClass != null && wanted != null && objClass.IsDerivedFrom(wanted) ? 1 : 0;
    }

    public static IntPtr ElterixClrRuleRuntimeClass()
    {
        return (IntPtr)NativeHeap.Ptr(HostClass.ClrRuleRuntime);
    }
}
