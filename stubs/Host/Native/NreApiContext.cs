// Stands in for the native host's NreApiContext (the context inside NreApiContextWrapper, at +4)
// and for the flat functions the NreApi type library exports to managed code: the rules engine and
// its creator of managed rules, the CCW helper, and VARIANT conversions.
using System;
using System.Runtime.InteropServices;
using Host;

public unsafe struct NreApiContext
{
    public static IntPtr NreRuleEngineGetRuleEngine()
    {
        return (IntPtr)NativeHeap.Ptr(NativeHost.RuleEngine);
    }

    /// <summary>A creator of managed rules for the engine (NreClrRuleCreatorImpl).</summary>
    public static IntPtr NreCreateClrRuleCreatorImpl()
    {
        return (IntPtr)NativeHeap.Alloc(16);
    }

    public static IntPtr NreGetClrRuleCreatorImplAsNreClrRuleCreator(IntPtr creatorImpl)
    {
        return creatorImpl;
    }

    public static void NreRuleEngineSetClrCreator(IntPtr engine, IntPtr creator)
    {
        HostRuleEngine e = NativeHeap.Get<HostRuleEngine>((void*)engine);
        if (e != null) e.ClrRuleCreator = creator;
    }

    /// <summary>Forgets the CCW synchronisation state of a device (its sync attributes stay).</summary>
    public static void ResetSyncCCWInfo(IntPtr device)
    {
        HostDevice d = NativeHeap.Get<HostDevice>((void*)device);
        if (d != null) d.Modified = true;
    }

    /// <summary>The host's debug-operations switch; off.</summary>
    public static int NreApiGetDebugOperationsFlag()
    {
        return 0;
    }

    /// <summary>The host's CCW helper: none while no project is open.</summary>
    public static IntPtr NreApiGetCCWHelper()
    {
        return (IntPtr)NativeHeap.Ptr(NativeHost.Project);
    }

    /// <summary>Whether the CCW helper is refreshing prices and services; the host refreshes none.</summary>
    public static int NreApiCCWHelperIsRefreshing(IntPtr helper)
    {
        return 0;
    }

    public static object ConvertVariantToObjectFNR(IntPtr variant)
    {
        return variant == IntPtr.Zero ? null : Marshal.GetObjectForNativeVariant(variant);
    }

    public static void ObjectToComVariantFNR(object value, IntPtr variant)
    {
        if (variant != IntPtr.Zero) Marshal.GetNativeVariantForObject(value, variant);
    }
}
