// Stands in for the native host's types that the DesignXpert glue (065) holds by pointer: MFC/ATL/BCG/GDI+
// classes and the host's own native objects. The glue only passes them on, so each is an opaque struct here.

namespace Gdiplus { internal enum Status { Ok = 0, GenericError = 1, InvalidParameter = 2 } }
namespace ATL { internal struct CImage { internal unsafe struct CDCCache { internal int m_16bppCache; internal int m_24bppCache; internal int m_32bppCache; internal int m_8bppCache; } internal unsafe struct CInitGDIPlus { internal uint m_nGdiplusToken; internal int hr; internal int initializeResult; internal _RTL_CRITICAL_SECTION m_cs; } } internal unsafe struct COleDateTime { internal double m_dt; internal int m_status; } internal struct eh { } internal struct gh { } internal struct CComTypeInfoHolder { internal struct stringdispid { } } }
namespace ATL.ATLImplementationDetails { internal struct CImageStaticInitializer { } }
namespace std { internal struct aeg { } }
namespace Gdiplus { internal struct GpPath { } internal unsafe struct GraphicsPath { internal GpPath* nativePath; internal Status lastError; } internal unsafe struct Point { internal int X; internal int Y; } internal unsafe struct PointF { internal float X; internal float Y; } internal unsafe struct Size { internal int Width; internal int Height; } internal unsafe struct SizeF { internal float Width; internal float Height; } internal unsafe struct StringFormat { internal void* nativeFormat; internal Status lastError; } }
/// <summary>
/// Each empty struct here has no fields and size 1 in C#, unlike the MFC and Windows types it names
/// (such as AFX_MSGMAP, CDataExchange or tagCREATESTRUCTW), so a size or offset taken from one of
/// these does not match the real type.
/// </summary>
internal struct AFX_MSGMAP { }
internal struct CBCGPChartSide3D { }
internal struct CBCGPChartValue { }
internal struct CBCGPRect { }
internal struct CBCGPRestoredTabInfo { }
internal struct CBCGPXmlBase { }
internal struct CDataExchange { }
internal struct CMapStringToOb { }
internal unsafe struct CPoint { internal int x; internal int y; }
// CPtrList as the 32-bit host lays it out: head at +4, tail at +8, count at +12; a node: next at +0, previous at +4, its pointer at +8.
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal unsafe struct CPtrList { [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)] internal unsafe struct CNode { [System.Runtime.InteropServices.FieldOffset(0)] internal int pNext; [System.Runtime.InteropServices.FieldOffset(4)] internal int pPrev; [System.Runtime.InteropServices.FieldOffset(8)] internal void* data; } [System.Runtime.InteropServices.FieldOffset(4)] internal int m_pNodeHead; [System.Runtime.InteropServices.FieldOffset(8)] internal int m_pNodeTail; [System.Runtime.InteropServices.FieldOffset(12)] internal int m_nCount; }
internal struct CWinApp { }
internal struct ChildPtr { }
internal struct CloudManagedDevicePtr { }
internal struct CppElterixHubDAL { }
internal struct DevicePtr { }
internal struct EoxData { }
internal struct GProgressDlg { }
internal struct NreAttribute { }
internal struct NreDXClrHelperImplEx { }
internal struct NreDXNGNDImport { internal enum SearchNodeBy { ByName = 0, ById = 1 } }
internal struct NreDXProgessMethodImpl { }
internal struct NreDxClrHelperWpfImpl { }
internal struct NxCompareKeyList { }
internal struct OutputDevicePtr { }
internal struct RoamingScopeData { }
internal struct SyncCCWNode { }
internal struct abd { internal struct CNode { } }
internal struct abe { }
internal struct abk { }
internal struct HostedObjectRoot { }
internal struct HwndSourceRoot { }
internal struct UserControlRoot { }
internal struct aeh { }
internal struct aej { }
internal struct aek { }
internal struct CloudManagedDeviceRoot { }
internal struct DeviceRoot { }
internal struct ChildRoot { }
internal struct aeo { }
internal struct aep { }
internal struct aeq { }
internal struct aer { }
internal struct aes { internal struct CNode { } }
internal struct aev { }
internal struct aew { }
internal struct aey { }
internal struct aez { }
internal struct afb { }
internal struct afc { }
internal struct dq { internal struct CNode { } }
internal struct gq { }
internal struct gx { }
internal unsafe struct ha { internal struct CNode { } internal ha.CNode* m_pNodeHead; internal ha.CNode* m_pNodeTail; internal int m_nCount; internal ha.CNode* m_pNodeFree; internal CPlex* m_pBlocks; }
internal unsafe struct ic { internal uint* m_pElements; internal int m_nSize; }
internal struct iv { internal struct CNode { } }
internal struct nr { internal struct CNode { } }
internal struct oc { }
internal struct oo { }
internal struct tagCREATESTRUCTW { }
internal struct tagRECT { internal int left; internal int top; internal int right; internal int bottom; }
internal struct yg { internal struct CNode { } }
internal unsafe struct yh { internal void* pointer; }
internal struct zl { }
internal struct zm { }
internal struct zn { }
internal struct OutputDeviceRoot { }
internal struct zp { }
internal struct zq { }
internal struct zr { }
internal struct zs { }
internal struct CBCGPDiagramConnector { internal struct Arrow { } }
internal struct CBCGPDigit { internal struct XSegment { } }
internal struct NreDXClrHelper { internal unsafe struct LINKS_CONFIG { internal uint objId; internal uint connGObjId; internal uint cloudFlowGObjId; internal int mode; } internal enum LOCATION_FILTER_MODE { LOCATION_FILTER_ALL, LOCATION_FILTER_NONE_TBD, LOCATION_FILTER_SECURE, LOCATION_FILTER_GEN_INET, LOCATION_FILTER_GENERAL } internal unsafe struct PORTS_CONFIG { internal uint objId; internal uint connGObjId; internal int mode; } }
internal struct abb { internal struct CAssoc { } internal struct CPair { } }
internal struct abc { internal struct CNode { } }
internal struct abf { internal struct CAssoc { } internal struct CPair { } }
internal struct abh { internal struct CAssoc { } internal struct CPair { } }
internal struct aby { internal struct CAssoc { } internal struct CPair { } }
internal struct abz { internal struct CAssoc { } internal struct CPair { } }
internal struct aca { internal struct CAssoc { } internal struct CPair { } }
internal struct acb { internal struct CNode { } }
internal struct aei { internal struct CNode { } }
internal struct aeu { internal struct CAssoc { } }
internal struct aex { internal struct CNode { } }
internal struct afa { internal struct CNode { } }
internal struct d { internal struct __clr_placement_new_t { } }
internal struct dj { internal struct CNode { } }
internal struct gz { internal struct CAssoc { } internal struct CPair { } }
internal struct hb { internal struct CAssoc { } internal struct CPair { } }
internal struct hc { internal struct CAssoc { } internal struct CPair { } }
internal struct hd { internal struct CAssoc { } internal struct CPair { } }
internal struct i { internal struct __clr_placement_new_t { } }
internal struct il { internal struct CAssoc { } internal struct CPair { } }
internal struct w { internal struct __clr_placement_new_t { } }
internal struct z { internal struct CAssoc { } internal struct CPair { } internal struct __clr_placement_new_t { } }
internal struct zi { internal struct CAssoc { } internal struct CPair { } }
internal struct zj { internal struct CAssoc { } internal struct CPair { } }
internal struct zk { internal struct CAssoc { } internal struct CPair { } }
internal struct qx { }
internal struct CBCGPBrush { }
internal struct CBCGPPoint { }
internal struct IElterixHubDAL { }
/// <summary>
/// Only LockCount is kept, at offset 0, unlike Windows' RTL_CRITICAL_SECTION, which begins with a
/// DebugInfo pointer and also holds RecursionCount, OwningThread, LockSemaphore and SpinCount;
/// locking in this stub runs on managed monitors found by the section's address instead.
/// </summary>
internal struct _RTL_CRITICAL_SECTION { internal int LockCount; }
