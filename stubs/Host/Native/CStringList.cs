// Stands in for the native host's MFC CStringList as the 32-bit host lays it out: head at +4, tail at +8,
// count at +12; each node: next at +0, previous at +4, its CString at +8 (pointers kept as 32-bit ints).
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
public struct CStringList
{
    [StructLayout(LayoutKind.Explicit)]
    public struct CNode
    {
        [FieldOffset(0)] public int pNext;
        [FieldOffset(4)] public int pPrev;
        [FieldOffset(8)] public ATL.ab data;
    }

    [FieldOffset(4)] public int m_pNodeHead;
    [FieldOffset(8)] public int m_pNodeTail;
    [FieldOffset(12)] public int m_nCount;
}
