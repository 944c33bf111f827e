// Stands in for the host's NXIObject, any project object a safe pointer resolves to. A pointer to it names a Host object.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct NXIObject
{
}
