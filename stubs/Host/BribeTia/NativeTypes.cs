// Stands in for the native host's types that BribeTia's (061) managed half receives from the host's
// CCW helper: the helper object, the order request/response and intermediate-state holders, the
// host's device list, the wrapper holding a managed parameter's GCHandle, and the order kind
// (NreOrderInfoHelper::NreOrderInfoType; NONE -1, ORDER 1, ESTIMATE 2, QUOTE 3, as 065 casts them).
using System;

public struct ElterixCCWHelperImpl { public int Handle; }

/// <summary>Holds a GCHandle (as IntPtr) whose target is the order's managed request parameters.</summary>
public struct ElterixOrderRequest { public IntPtr Handle; }

/// <summary>Holds a GCHandle (as IntPtr) whose target is the managed response.</summary>
public struct ElterixOrderResponse { public IntPtr Handle; }

/// <summary>
/// Points at the native intermediate object, whose second pointer-size field is the GCHandle of the managed upload state.
/// projectPath (at +8) is the 32-bit address the DesignXpert glue (065) reads there: 4 bytes past it sits the handle
/// of the upload state or of the config-set response.
/// </summary>
public struct ElterixCCWIntermidateState { public IntPtr IntermediateObject; public int projectPath; }

/// <summary>Holds a GCHandle (as IntPtr) whose target is a List of NreAPI devices.</summary>
public struct ElterixDeviceList { public IntPtr Handle; }

/// <summary>The first field holds a GCHandle (as IntPtr) whose target the managed side sets.</summary>
public struct ParamWrapper { public IntPtr Handle; }

public static class NreOrderInfoHelper
{
    public enum NreOrderInfoType
    {
        NONE = -1,
        ORDER = 1,
        ESTIMATE = 2,
        QUOTE = 3
    }
}

namespace ATL
{
    /// <summary>The host's string: its first field points at the characters.</summary>
    public struct CString { public IntPtr Buffer; }
}
