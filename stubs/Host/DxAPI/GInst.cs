// Stands in for the host's GInst, the graphical instance of a project device on a drawing. A pointer to it names a Host.HostDevice.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GInst
{
}
