// Stands in for the native host's NreLibraryLightDevice. A pointer to it names a Host object (see NativeHeap).
public struct NreLibraryLightDevice
{
}
