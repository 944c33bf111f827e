// Stands in for the native host's ATL CComBSTR: one 4-byte slot, the BSTR it owns (a 32-bit pointer).
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
namespace ATL
{
    public struct CComBSTR
    {
        public int m_str;
    }
}
