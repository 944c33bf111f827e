// Stands in for the native host's MFC CRuntimeClass; a pointer to it names a Host.HostClass.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct CRuntimeClass
{
}
