// Stands in for the native host's NreRuleEngine: the rules engine of a project.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
namespace NreAPI
{
    public struct NreRuleEngine
    {
    }
}
