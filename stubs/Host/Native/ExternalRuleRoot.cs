// Stands in for the native host's ExternalRuleRoot: the managed slot of an external rule.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct ExternalRuleRoot
{
}
