// Stands in for the host's GPackage, a group of shapes. A pointer to it names a Host object (see GObj).
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GPackage
{
}
