// Stands in for the native host's CLinkPhysicalMedia: the medium of a link.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct CLinkPhysicalMedia
{
}
