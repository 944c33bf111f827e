// Stands in for the host's GRect, a rectangular graphical object (a device's symbol is one). A pointer to it names a Host object (see GObj).
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GRect
{
}
