// Stands in for the native host's ElterixDevice (a device of a drawing or of the library).
// A pointer to it names a Host.HostDevice (see NativeHeap).
public struct ElterixDevice
{
}
