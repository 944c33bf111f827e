// Stands in for the native host's NXISmartPtr: a counted reference a wrapper holds to its host object.
public unsafe struct NXISmartPtr
{
    public NXIBase* Object;
}
