// Stands in for the native host's ElterixAction (an option offered for a device).
// A pointer to it names a Host.HostAction (see NativeHeap).
public struct ElterixAction
{
}
