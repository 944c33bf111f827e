// Stands in for the native host's NreExternalClrEngineImpl: an external rules engine.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreExternalClrEngineImpl
{
}
