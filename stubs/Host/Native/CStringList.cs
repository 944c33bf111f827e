// Stands in for the native host's MFC CStringList (head at +4, count at +12).
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct CStringList
{
    public struct CNode
    {
    }
}
