// Stands in for the native host's MFC array/map/holder instance "dw".
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct dw
{
}
