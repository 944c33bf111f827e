using System.ServiceModel;
using System.ServiceModel.Description;

namespace CiscoIPToCPTranslatorProxy
{
    /// <summary>
    /// The security token manager of CustomCredentials: the client credentials' own tokens.
    /// </summary>
    internal class CustomSecurityTokenManager : ClientCredentialsSecurityTokenManager
    {
        public CustomSecurityTokenManager(ClientCredentials clientCredentials)
            : base(clientCredentials)
        {
        }
    }
}
