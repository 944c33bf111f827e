// Stands in for ATL's CSimpleStringT/CString as the 32-bit host lays it out: one 4-byte slot. Here
// the slot holds a handle of a string kept by the host (Host.NativeHeap.NewString).
namespace ATL
{
    public struct BaseSimpleTString
    {
        public int Handle;
    }
}
