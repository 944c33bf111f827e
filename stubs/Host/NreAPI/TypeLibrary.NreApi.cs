// Stands in for the host's NreApi type library. RuleInvoker and CCWHelper import it; the calls they
// make (NreApiContext.*) go to the host's NreApiContext. Compiled into 153.
namespace NreApi
{
    internal static class TypeLibrary
    {
    }
}
