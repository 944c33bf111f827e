// Stands in for the native host's MFC CObject, the root of its run-time classes.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
using Host;

public unsafe struct CObject
{
    /// <summary>CObject::IsKindOf: 1 when the object's run-time class is cls or derives from it.</summary>
    public int IsKindOf(CRuntimeClass* cls)
    {
        fixed (CObject* self = &this)
        {
            HostClass objClass = NativeHeap.ClassOf(self);
            HostClass wanted = NativeHeap.Get<HostClass>(cls);
            return objClass != null && wanted != null && objClass.IsDerivedFrom(wanted) ? 1 : 0;
        }
    }
}
