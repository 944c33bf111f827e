// Stands in for the native host's NreLibraryDevice. A pointer to it names a Host object (see NativeHeap).
public struct NreLibraryDevice
{
}
