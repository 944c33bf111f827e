// Stands in for the host's GLink, the line drawn for a link between two device ports. A pointer to it names a Host.HostLink.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GLink
{
}
