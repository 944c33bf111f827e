// Stands in for the host's NXISafePtr: a persistent reference to a project object that survives
// the object being reloaded. A pointer to it names the host object it refers to (see Host.NativeHeap).
public struct NXISafePtr
{
}
