// Stands in for the native host's MFC array/map/holder instance "cx".
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct cx
{
}
