// Stands in for the host's native map from project object ids to client UIDs used while syncing a project.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct dx
{
}
