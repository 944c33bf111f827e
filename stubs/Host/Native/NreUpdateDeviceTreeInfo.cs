// Stands in for the native host's NreUpdateDeviceTreeInfo.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreUpdateDeviceTreeInfo
{
}
