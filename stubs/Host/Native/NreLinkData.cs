// Stands in for the native host's NreLinkData: a device in the link data, with its ports.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreLinkData
{
}
