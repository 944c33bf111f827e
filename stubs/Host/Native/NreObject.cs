// Stands in for the native host's NreObject. A pointer to it names a Host object (see NativeHeap).
public struct NreObject
{
}
