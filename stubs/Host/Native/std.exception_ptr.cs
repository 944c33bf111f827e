// Stands in for the native host's std::exception_ptr.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
namespace std
{
    public struct exception_ptr
    {
    }
}
