/*
 * Declares an empty type with no members in this namespace.
 */
namespace Solbetia.Server.Wcf.ClientExtensions
{
    public class ClientExtensionsMarker
    {
    }
}
