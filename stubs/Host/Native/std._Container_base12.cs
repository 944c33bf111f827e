// Stands in for the native host's std::_Container_base12.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
namespace std
{
    public struct _Container_base12
    {
    }
}
