// Stands in for the host's COM type library NcAPILib. NreAPI's Module1 imports it but calls nothing
// from it, so the stand-in only declares the namespace. Compiled into 153.
namespace NcAPILib
{
    internal static class TypeLibrary
    {
    }
}
