// Stands in for the native types of the 150 mixed assembly (ElterixConnectors) as the 32-bit host
// laid them out: the host's connector objects (an abstract IElterix* base, then at +4 the slot of the
// managed connector API), the managed-handle slots (gcroot, one pointer), the ATL simple string, the
// module's trace categories and the CRT's exception records. Compiled into 150.
using System;

/// <summary>A gcroot slot holding the handle of the managed connector API (or of a message).</summary>
internal struct CloudApiRoot { internal IntPtr Handle; }
internal struct QuoteXpertApiRoot { internal IntPtr Handle; }
internal struct SalesforceApiRoot { internal IntPtr Handle; }
internal struct SharePointApiRoot { internal IntPtr Handle; }
internal struct ErrorMessageRoot { internal IntPtr Handle; }

/// <summary>ATL CSimpleStringT: the same slot as CString (ATL.am), the handle of a host string.</summary>
internal struct CSimpleStringT { internal int Handle; }

/// <summary>The host's abstract connector interfaces: their vtable pointer.</summary>
internal struct IElterixRalnoTor { internal int VTable; }
internal struct IElterixQuoteXpertConnector { internal int VTable; }
internal struct IElterixSalesforceConnector { internal int VTable; }
internal struct IElterixSharePointConnector { internal int VTable; }

/// <summary>The host's connector objects: the interface at +0, the API slot at +4.</summary>
internal struct ElterixRalnoTorImpl { internal IElterixRalnoTor Base; internal CloudApiRoot Api; }
internal struct ElterixQuoteXpertConnectorImpl { internal IElterixQuoteXpertConnector Base; internal QuoteXpertApiRoot Api; }
internal struct ElterixSalesforceConnectorImpl { internal IElterixSalesforceConnector Base; internal SalesforceApiRoot Api; }
internal struct ElterixSharePointConnectorImpl { internal IElterixSharePointConnector Base; internal SharePointApiRoot Api; }

/// <summary>The module's ATL trace categories (CTraceCategory): only their names, nothing is traced.</summary>
internal struct bx { } internal struct ca { } internal struct cc { } internal struct ce { } internal struct cg { }
internal struct ci { } internal struct ck { } internal struct cm { } internal struct co { } internal struct cq { }
internal struct cs { } internal struct cu { } internal struct cw { } internal struct cy { } internal struct da { }
internal struct dc { } internal struct de { } internal struct dg { } internal struct di { } internal struct dk { }
internal struct dm { } internal struct dp { } internal struct dr { }

internal struct _EXCEPTION_POINTERS { internal IntPtr ExceptionRecord; internal IntPtr ContextRecord; }
internal struct EHExceptionRecord { internal int ExceptionCode; }

/// <summary>Start-up state of the native C runtime of the module.</summary>
internal enum __scrt_native_startup_state
{
    __scrt_native_startup_not_started,
    __scrt_native_startup_initializing,
    __scrt_native_startup_initialized
}

/// <summary>The module's own marker type (its metadata tokens resolve against this module).</summary>
internal class ThisModule { }
