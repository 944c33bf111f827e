// Stands in for the host's manager of upload and apply-services runs; the stand-in keeps none.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct UpDXManager
{
}
