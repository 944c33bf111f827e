// Stands in for the native host's LINK_CONFIG record of a link.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct LINK_CONFIG
{
}
