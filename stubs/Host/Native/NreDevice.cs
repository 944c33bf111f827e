// Stands in for the native host's NreDevice, the rules engine's view of a project device. A pointer
// to it names a Host.HostDevice (see NativeHeap). The managed code of the IntPtr era also holds it
// by value, carrying the pointer in Handle (see BaseObject.Convert in NreAPI).
using System;
using Host;

public unsafe struct NreDevice
{
    public IntPtr Handle;

    /// <summary>Which changed children GetChangedChildren gives.</summary>
    public enum Nre_Modify_Mode
    {
        Any = 0,
        Added = 1,
        Removed = 2,
        Modified = 3
    }

    private void* Self
    {
        get
        {
            if (Handle != IntPtr.Zero) return (void*)Handle;
            fixed (NreDevice* p = &this) return p;
        }
    }

    /// <summary>The device's context block: 0 makes it when missing, 1 only finds it.</summary>
    public IntPtr ConvertFromClassMemberPtr(int member)
    {
        return (IntPtr)(member == 0 ? HostApiContexts.GetOrCreate(Self) : HostApiContexts.Get(Self));
    }

    /// <summary>The device whose content this device is: its site (itself when it is placed in a drawing).</summary>
    public IntPtr GetNreApiContext()
    {
        HostDevice d = NativeHeap.Get<HostDevice>(Self);
        while (d != null && d.Parent != null && d.Parent.Entry != null) d = d.Parent;
        return (IntPtr)NativeHeap.Ptr(d);
    }
}
