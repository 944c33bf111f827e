// Stands in for the native host's ATL CComBSTR.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
namespace ATL
{
    public struct CComBSTR
    {
    }
}
