// Stands in for the C++ operator new/delete of the DesignXpert glue (065): its blocks come from the host
// stand-in's native heap (NativeHeap, in the low 2 GB, so the glue's 32-bit pointers still name them).
using Host;

internal unsafe partial class Module1
{
    internal static void* @new(uint size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void delete(void* p)
    {
        NativeHeap.Free(p);
    }

    internal static void delete(void* p, uint size)
    {
        NativeHeap.Free(p);
    }
}
