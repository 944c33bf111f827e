// Stands in for the native host's MFC CObject, the root of its run-time classes.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct CObject
{
}
