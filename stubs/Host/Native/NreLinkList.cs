// Stands in for the native host's NreLinkList: the list of links of a port or device.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreLinkList
{
}
