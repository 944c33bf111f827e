// Stands in for the native host's NreLinkDevice. A pointer to it names a Host object (see NativeHeap).
public struct NreLinkDevice
{
}
