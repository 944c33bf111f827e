// Stands in for the native host's NXIBase, the base of every host object a wrapper can point at.
// A pointer to it names a host object (see NativeHeap.Ptr); the struct itself holds nothing.
public struct NXIBase
{
}
