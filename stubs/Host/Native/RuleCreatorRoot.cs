// Stands in for the native host's RuleCreatorRoot: the managed factory slot of a rule.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct RuleCreatorRoot
{
}
