// Stands in for the native host's other types NreInternalConfigurationService points at: its
// gcroot handle slots (a GCHandle kept as a 32-bit int), geometry, the layout's slot shapes, port
// keys and the C++ runtime's placement-new tags. Compiled into NreInternalConfigurationService.
/// <summary>gcroot&lt;Option^&gt;.</summary>
public struct OptionHandle { public int handle; }
public struct ServiceBehaviorHandle { public int handle; }
public struct AttributeDictionaryHandle { public int handle; }
public struct NativeHandle { public int handle; }
/// <summary>A behavior's device checker: its vtable, then the behavior's handle at +4.</summary>
public struct ServiceBehaviorCheckerMethod { public int m_vtbl; public ServiceBehaviorHandle behavior; }
/// <summary>An action and the option it offers (the option's handle at +4).</summary>
public struct ActionOptionPair { public int action; public OptionHandle option; }
public struct ElterixAutoProvisioningParams { public int m_vtbl; }
public struct ErrorPreventionHelperData { public int m_vtbl; public eb devices; }
public struct NreContractTranslator { public int m_vtbl; }
public struct NgeSlotShape { public int m_vtbl; }
public struct NXIBaseObject { public int m_vtbl; }
/// <summary>A port: function id at +8, instance name at +12, sub-protocol at +16, number at +20.</summary>
public struct NXIPortKey { public int m_vtbl; public int m_refs; public int funcId; public ATL.CString instName; public int subProtId; public int portNum; }
public struct CRect { public int left, top, right, bottom; }
public struct CSize { public int cx, cy; }

namespace ATL
{
    /// <summary>A CString slot (the handle of a string the host keeps, see Host.NativeHeap).</summary>
    public struct CString { public int Handle; }
    public struct ca { public int Handle; }
    public struct dq { public int Handle; }
}

namespace msclr.interop.details
{
    /// <summary>marshal_context's char buffer holder.</summary>
    public struct dj { public int buffer; }
}

namespace NreInternalConfigurationService
{
    public struct GeneralUtils { public int m_vtbl; }
}

namespace c { internal struct __clr_placement_new_t { } }
namespace e { internal struct __clr_placement_new_t { } }
namespace Crt { internal struct __clr_placement_new_t { } }
namespace CrtLocal { internal struct __clr_placement_new_t { } }
