// Stands in for ATL's CAtlSafeAllocBuffer allocator (gf) and its buffer nodes.
namespace ATL._ATL_SAFE_ALLOCA_IMPL
{
    public struct gf
    {
        public struct CAtlSafeAllocBufferNode
        {
        }
    }
}
