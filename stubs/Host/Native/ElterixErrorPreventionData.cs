// Stands in for the native host's ElterixErrorPreventionData (valid flag and quantity limits of an option).
// A pointer to it names a Host.HostErrorPrevention (see NativeHeap).
public struct ElterixErrorPreventionData
{
}
