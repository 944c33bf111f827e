// Stands in for an ATL CString instance ("ab") as the 32-bit host lays it out: one 4-byte slot,
// here holding the handle of a string kept by the host (Host.NativeHeap.NewString).
namespace ATL
{
    public struct ab
    {
        public int Handle;
    }
}
