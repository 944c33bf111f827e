// Stands in for the native host's ClrRuleRuntime: the run of a managed rule on a device (a
// Host.HostRuleRuntime), and the flat functions managed rules call on it with its handle.
using System;
using Host;

public unsafe struct ClrRuleRuntime
{
    private static HostRuleRuntime Run(IntPtr runtime)
    {
        return NativeHeap.Get<HostRuleRuntime>((void*)runtime);
    }

    public static ElterixFailureActionCode ElterixRuleGetFailureActionCode(IntPtr runtime)
    {
        HostRuleRuntime r = Run(runtime);
        return r == null ? ElterixFailureActionCode.UNKNOWN_CODE : r.FailureAction;
    }

    public static void ElterixRuleSetFailureActionCode(IntPtr runtime, ElterixFailureActionCode code)
    {
        HostRuleRuntime r = Run(runtime);
        if (r != null) r.FailureAction = code;
    }

    /// <summary>The rule's status as the engine reads it: 0 failed, 1 passed.</summary>
    public static void ElterixRuleSetFailedStatus(IntPtr runtime, int status)
    {
        HostRuleRuntime r = Run(runtime);
        if (r != null) r.Status = status == 0 ? 1 : 0;
    }

    /// <summary>The corrections the run collects (NreFailedStatementExt).</summary>
    public static IntPtr ElterixRuleGetNreFailedStatementExt(IntPtr runtime)
    {
        HostRuleRuntime r = Run(runtime);
        return r == null ? IntPtr.Zero : (IntPtr)NativeHeap.Ptr(r.Corrections);
    }

    /// <summary>The device the rule is evaluated on.</summary>
    public static IntPtr ElterixRuleGetDevice(IntPtr runtime)
    {
        HostRuleRuntime r = Run(runtime);
        return r == null ? IntPtr.Zero : (IntPtr)NativeHeap.Ptr(r.Device);
    }

    /// <summary>The message the engine shows for the failed rule.</summary>
    public static void ElterixRuleSetTitle(IntPtr runtime, string title)
    {
        HostRuleRuntime r = Run(runtime);
        if (r != null) r.Title = title ?? "";
    }
}
