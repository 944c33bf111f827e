// Stands in for MFC's AFX_MODULE_STATE of the host module: m_pCurrentWinApp at +4 is the host's
// application object (a 32-bit pointer, as the host was a 32-bit program), zero before it starts.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct AFX_MODULE_STATE
{
    [FieldOffset(4)]
    public int m_pCurrentWinApp;
}
