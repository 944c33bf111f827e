// Stands in for the host's NXIOriginator, the caller identity passed when a wrapper asks for its source object; the stand-in keeps none.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct NXIOriginator
{
}
