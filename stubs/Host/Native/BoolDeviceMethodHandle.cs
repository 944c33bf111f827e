// Stands in for the native host's gcroot slot of a Device.BoolDeviceMethod: a native slot holding its GCHandle.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct BoolDeviceMethodHandle
{
    public int Handle;
}
