// Stands in for the host's COM type library NXDBINTF. NreAPI's Module1 imports it but calls nothing
// from it, so the stand-in only declares the namespace. Compiled into 153.
namespace NXDBINTF
{
    internal static class TypeLibrary
    {
    }
}
