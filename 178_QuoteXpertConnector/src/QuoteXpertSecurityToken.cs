using System;
using System.IdentityModel.Tokens;
using System.ServiceModel;
using MessageSecurityException = System.ServiceModel.Security.MessageSecurityException;
using TrustVersion = System.ServiceModel.Security.TrustVersion;
using JalreTix;
using Microsoft.IdentityModel.Protocols.WSTrust;
using Microsoft.IdentityModel.Protocols.WSTrust.Bindings;

namespace QuoteXpertConnector
{
    /// <summary>
    /// The security token the QuoteXpert services are called with: issued by the sign-in (federation) service the
    /// system XML names, for its relying party, with the user's name and password, and kept until it expires or a
    /// new one is required (another user signs in).
    /// </summary>
    public class QuoteXpertSecurityToken
    {
        private SecurityToken _token;

        public SecurityToken GetSecurityToken(string username, string password, string sysXmlPath, bool newTokenRequired)
        {
            if (!newTokenRequired && _token != null && _token.ValidTo > DateTime.UtcNow)
                return _token;

            _token = null;
            var settings = new QuoteXpertXml(sysXmlPath).SecurityToken;
            var factory = new WSTrustChannelFactory(new UserNameWSTrustBinding { SecurityMode = SecurityMode.TransportWithMessageCredential },
                new EndpointAddress(settings.FederationServiceProxyAddress));
            factory.TrustVersion = TrustVersion.WSTrust13;
            factory.Credentials.UserName.UserName = username;
            factory.Credentials.UserName.Password = password;
            try
            {
                var request = new RequestSecurityToken
                {
                    RequestType = "http://docs.oasis-open.org/ws-sx/ws-trust/200512/Issue",
                    AppliesTo = new EndpointAddress(settings.RelyingPartyIdentifier)
                };
                _token = factory.CreateChannel().Issue(request);
                return _token;
            }
            catch (MessageSecurityException ex)
            {
                // Kept as a security failure for the caller: the token service's fault is two levels down.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                throw new MessageSecurityException(ex.Message, ex);
            }
            finally
            {
                factory.Close();
            }
        }
    }
}
