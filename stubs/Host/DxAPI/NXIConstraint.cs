// Stands in for the host's NXIConstraint, a layout or layer constraint on shapes of a drawing. A pointer to it names a Host.HostConstraint.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct NXIConstraint
{
}
