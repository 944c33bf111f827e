// Stands in for the native host's ILinkDataContainer: the link data (ports, links) of a device.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct ILinkDataContainer
{
}
