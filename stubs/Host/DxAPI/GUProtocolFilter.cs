// Stands in for the protocol filter of the host's filter tool bar; the stand-in draws none.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GUProtocolFilter
{
}
