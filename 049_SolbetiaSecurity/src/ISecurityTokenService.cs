/*
 * Contract for exchanging a username and password for a security token meant for one relying
 * party.
 */
using System.IdentityModel.Tokens;
using System.ServiceModel;

namespace Solbetia.Security
{
    public interface ISecurityTokenService
    {
        SecurityToken GetToken(string username, string password, EndpointAddress federationServiceProxyAddress, EndpointAddress relyingPartyIdentifier);
    }
}
