// Stands in for the native host's NXIClrObjHelper, through which the host takes the managed API's
// interface object (EvreNexBridge.Init). A pointer to it names Host.NativeHost's helper.
public struct NXIClrObjHelper
{
}
