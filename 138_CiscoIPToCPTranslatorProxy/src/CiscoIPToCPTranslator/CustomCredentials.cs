/*
 * Plugs a custom token manager into the WCF client credentials: each call to
 * CreateSecurityTokenManager returns a new CustomSecurityTokenManager bound to this instance, and
 * CloneCore copies through the protected constructor so that clones keep this type.
 */
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using CiscoIPToCPTranslatorProxy;

namespace CiscoIPToCPTranslator
{
    internal class CustomCredentials : ClientCredentials
    {
        public CustomCredentials()
        {
        }

        protected CustomCredentials(CustomCredentials cc)
            : base(cc)
        {
        }

        public override SecurityTokenManager CreateSecurityTokenManager()
        {
            return new CustomSecurityTokenManager(this);
        }

        protected override ClientCredentials CloneCore()
        {
            return new CustomCredentials(this);
        }
    }

}
