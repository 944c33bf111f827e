// Stands in for the native host's CLinkConfig: the settings of a link.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct CLinkConfig
{
}
