// Stands in for the host's GDrawingInst, a drawing shown as a symbol inside another drawing. A pointer to it names a Host object (see GObj).
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GDrawingInst
{
}
