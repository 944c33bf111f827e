// Stands in for the native host's NXIClrMethodInfo: a managed method named by module, class and method.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NXIClrMethodInfo
{
}
