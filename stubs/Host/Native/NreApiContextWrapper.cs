// Stands in for the native host's NreApiContextWrapper: the managed API's context of a device or of
// the engine (see Host.HostApiContexts for its slots). The managed code of the IntPtr era also holds
// it by value, carrying the pointer in Handle.
using System;
using Host;

public unsafe struct NreApiContextWrapper
{
    public IntPtr Handle;

    private byte* Self
    {
        get
        {
            if (Handle != IntPtr.Zero) return (byte*)Handle;
            fixed (NreApiContextWrapper* p = &this) return (byte*)p;
        }
    }

    /// <summary>The slot holding the device's bound objects.</summary>
    public IntPtr get_m_CLIBOHANDSPtr() { return (IntPtr)(Self + 8); }

    /// <summary>The slot holding the device's bound entities.</summary>
    public IntPtr get_m_EntitiesPtr() { return (IntPtr)(Self + 12); }

    public void set_m_Entities(object entities) { HostApiContexts.SetTarget(Self + 12, entities); }
}

/// <summary>The engine's context: a device context with a fourth slot at +16 (bound relations).</summary>
public struct NreApiContextWrapperForEngine
{
}
