// Stands in for the native host's NreLinkDataPorts: the list of a device's ports.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreLinkDataPorts
{
}
