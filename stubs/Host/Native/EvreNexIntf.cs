// Stands in for the native interface (EvreNexIntf / EvreNexIntfImpl) that the managed API hands to
// the host at Init: a 4-byte native object, constructed in place.
public struct EvreNexIntf
{
    public int VTable;
}

public struct EvreNexIntfImpl
{
    public EvreNexIntf Base;
}
