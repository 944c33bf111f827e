// Stands in for the native host's NreClrDevBoolMethodImpl: a managed device predicate the engine calls.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreClrDevBoolMethodImpl
{
}
