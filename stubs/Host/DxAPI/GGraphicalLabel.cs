// Stands in for the host's GGraphicalLabel, a label drawn from a symbol. A pointer to it names a Host object (see GObj).
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GGraphicalLabel
{
}
