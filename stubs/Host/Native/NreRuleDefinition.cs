// Stands in for the native host's NreRuleDefinition: a rule known to the engine.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreRuleDefinition
{
}
