// Stands in for the host's NreObjectFactory, which resolves safe pointers to project objects.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct NreObjectFactory
{
}
