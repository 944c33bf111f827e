/*
 * Requests a security token from a federation service proxy with a username and password. GetToken
 * uses an injected channel factory as given, or builds and configures its own, then sends one
 * Issue request on a new channel. Failures are logged and rethrown wrapped. A factory the method
 * built itself is closed, or aborted if faulted, on every outcome.
 */
using JalreTix;
using JalreTix.interfaces;
using System;
using System.IdentityModel.Tokens;
using System.ServiceModel;
using System.ServiceModel.Security;
using Microsoft.IdentityModel.Protocols.WSTrust;
using Microsoft.IdentityModel.Protocols.WSTrust.Bindings;
using IWSTrustChannelContract = Microsoft.IdentityModel.Protocols.WSTrust.IWSTrustChannelContract;

namespace Solbetia.Security
{
    public class SecurityTokenService : ISecurityTokenService
    {
        public IWSTrustChannelFactory WSTrustChannelFactoryDependency { get; set; }

        public ILogger DependencyLogger { get; set; }

        /// <summary>
        /// Falls back to the shared default logger whenever no logger is injected; this is checked
        /// again on each access.
        /// </summary>
        private ILogger Logger => DependencyLogger != null ? DependencyLogger : ElterixLogger.Instance.DefaultLogger;

        public SecurityToken GetToken(string username, string password, EndpointAddress federationServiceProxyAddress, EndpointAddress relyingPartyIdentifier)
        {
            Logger.WriteInfo($"GetToken - Username: {username}. Password: *******");

            // Transport security with the credentials carried in the message; this binding takes
            // effect only when the method builds its own factory.
            UserNameWSTrustBinding binding = new UserNameWSTrustBinding
            {
                SecurityMode = SecurityMode.TransportWithMessageCredential
            };

            IWSTrustChannelFactory wsTrustChannelFactory;
            bool ownsFactory = false;
            // An injected factory is used as given, with no call to Init or SetCredentials, so its
            // address and credentials must already be set and these arguments do not reach it.
            if (WSTrustChannelFactoryDependency != null)
                wsTrustChannelFactory = WSTrustChannelFactoryDependency;
            else
            {
                wsTrustChannelFactory = new WSTrustChannelFactoryImpl();
                ownsFactory = true;
                wsTrustChannelFactory.Init(binding, federationServiceProxyAddress);
                wsTrustChannelFactory.SetCredentials(false, username, password);
            }

            try
            {
                // WS-Trust 1.3 Issue request, with AppliesTo naming the relying party the token is
                // for.
                var requestSecurityToken = new RequestSecurityToken()
                {
                    RequestType = "http://docs.oasis-open.org/ws-sx/ws-trust/200512/Issue",
                    AppliesTo = relyingPartyIdentifier
                };

                IWSTrustChannelContract iwwwTrustChannelContract = wsTrustChannelFactory.CreateChannel();
                var securityToken =  iwwwTrustChannelContract.Issue(requestSecurityToken);
                return securityToken;
            }
            catch (MessageSecurityException ex)
            {
                // Caught before the general handler so security failures still reach callers as
                // MessageSecurityException, with the original kept as InnerException.
                Logger.WriteError(ex);
                throw new MessageSecurityException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown as a plain Exception, so callers lose the specific
                // type but can read it from InnerException.
                Logger.WriteError(ex);
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on success and on failure; errors here are only logged so they never hide
                // the token or the first exception. An injected factory is left open for later calls.
                if (ownsFactory)
                try
                {
                    // A faulted factory cannot be closed gracefully, so it is aborted; in any
                    // other state it is closed normally.
                    if (wsTrustChannelFactory.State == CommunicationState.Faulted)
                    {
                        Logger.WriteWarning("State is Faulted. Abort");
                        wsTrustChannelFactory.Abort();
                    }
                    else
                    {
                        Logger.WriteWarning($"State is {wsTrustChannelFactory.State.ToString()}. Close");
                        wsTrustChannelFactory.Close();
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                }
            }
        }
    }
}
