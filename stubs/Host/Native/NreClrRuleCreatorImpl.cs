// Stands in for the native host's NreClrRuleCreatorImpl: the engine's creator of managed rules.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreClrRuleCreatorImpl
{
}
