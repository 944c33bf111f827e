// Stands in for the native host's NreApiProperty: a property of a device.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreApiProperty
{
}
