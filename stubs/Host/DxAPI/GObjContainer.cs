// Stands in for the host's GObjContainer, an object holding lists of graphical objects (a drawing). A pointer to it names a Host.HostDrawing.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GObjContainer
{
}
