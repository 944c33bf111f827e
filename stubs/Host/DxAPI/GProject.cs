// Stands in for the host's GProject, the document of an open project. A pointer to it names a
// Host.HostProject (the same pointer as its NXIProject).
public struct GProject
{
}
