// Stands in for the native host's BaseObject::Convert as the IntPtr-era managed code of NreAPI uses
// it: a plain handle turned back into what it points at (a device or context held by value, or the
// managed object a GCHandle slot holds). Compiled into 153.
using System;
using System.Collections.Generic;
using Host;
using NreAPI;

internal static class BaseObject
{
    internal static NativeRef Convert(IntPtr handle)
    {
        return new NativeRef(handle);
    }
}

internal unsafe struct NativeRef
{
    private readonly IntPtr handle;

    public NativeRef(IntPtr handle)
    {
        this.handle = handle;
    }

    public static implicit operator NreDevice(NativeRef r)
    {
        return new NreDevice { Handle = r.handle };
    }

    public static implicit operator NreApiContextWrapper(NativeRef r)
    {
        return new NreApiContextWrapper { Handle = r.handle };
    }

    public static implicit operator BoundEntityCompound(NativeRef r)
    {
        return r.handle == IntPtr.Zero ? null : (BoundEntityCompound)HostApiContexts.Target((void*)r.handle);
    }

    public static implicit operator List<BoundObject>(NativeRef r)
    {
        return r.handle == IntPtr.Zero ? null : (List<BoundObject>)HostApiContexts.Target((void*)r.handle);
    }
}
