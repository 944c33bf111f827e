// Stands in for the native host's gcroot slot of a Device.PostCopyContentMethod: a native slot holding its GCHandle.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct PostCopyContentMethodHandle
{
    public int Handle;
}
