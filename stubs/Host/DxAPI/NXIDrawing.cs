// Stands in for the host's NXIDrawing interface of a drawing. A pointer to it names a Host.HostDrawing.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct NXIDrawing
{
}
