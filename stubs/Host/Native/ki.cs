// Stands in for the native host's gcroot instance "ki": a native slot holding a GCHandle of a managed object.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct ki
{
    public int Handle;
}
