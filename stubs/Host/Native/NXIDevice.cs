// Stands in for the native host's NXIDevice. A pointer to it names a Host object (see NativeHeap).
public struct NXIDevice
{
}
