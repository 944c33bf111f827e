// Stands in for the native host's ClrNreRule: a managed rule definition.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
namespace NreAPI
{
    public struct ClrNreRule
    {
    }
}
