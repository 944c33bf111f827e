// Stands in for the native host's NXIIterator over an NXICollection.
// A pointer to it names a Host.HostIterator (see NativeHeap).
public struct NXIIterator
{
}
