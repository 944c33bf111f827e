// Stands in for the native host's ClrSimpleRuleRuntime: the run of a simple managed rule.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct ClrSimpleRuleRuntime
{
}
