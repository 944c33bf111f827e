// Stands in for the native host's MFC CPlex (a block of list nodes).
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct CPlex
{
}
