// Stands in for an ATL CString instance ("am") as the 32-bit host lays it out: one 4-byte slot,
// here holding the handle of a string kept by the host (Host.NativeHeap.NewString).
namespace ATL
{
    public struct am
    {
        public int Handle;
    }
}
