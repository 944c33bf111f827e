// Stands in for the host's GDocBase, the document the main frame shows. A pointer to it names a Host.HostProject.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GDocBase
{
}
