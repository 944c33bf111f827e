// Stands in for the native host's CAggrGroup: an aggregation group of ports.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct CAggrGroup
{
}
