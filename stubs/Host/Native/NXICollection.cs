// Stands in for the native host's NXICollection (a list of host objects handed to a wrapper).
// A pointer to it names a Host.HostCollection (see NativeHeap).
public struct NXICollection
{
}
