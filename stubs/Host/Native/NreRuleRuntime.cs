// Stands in for the native host's NreRuleRuntime: a rule run of the rules engine.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreRuleRuntime
{
}
