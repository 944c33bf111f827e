/*
 * Adapts the WS-Trust channel factory to IWSTrustChannelFactory by holding one inner factory that
 * Init creates. Init must run first; until then the field is null and each other member throws.
 */
using Microsoft.IdentityModel.Protocols.WSTrust;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using WSTrustChannelFactory = Microsoft.IdentityModel.Protocols.WSTrust.WSTrustChannelFactory;
using IWSTrustChannelContract = Microsoft.IdentityModel.Protocols.WSTrust.IWSTrustChannelContract;

namespace Solbetia.Security
{
    public class WSTrustChannelFactoryImpl : IWSTrustChannelFactory
    {
        private WSTrustChannelFactory _wsTrustChannelFactory;

        public void Init(Binding binding, EndpointAddress remoteAddress)
        {
            _wsTrustChannelFactory = new WSTrustChannelFactory(binding, remoteAddress);
            // Fixes the protocol at WS-Trust 1.3, which matches the Issue request type the token
            // service sends.
            _wsTrustChannelFactory.TrustVersion = TrustVersion.WSTrust13;
        }

        /// <summary>
        /// Must run before CreateChannel, which opens the factory; credentials cannot be changed
        /// once the factory is open.
        /// </summary>
        public void SetCredentials(bool supportInteractive, string username, string password)
        {
            _wsTrustChannelFactory.Credentials.SupportInteractive = supportInteractive;
            _wsTrustChannelFactory.Credentials.UserName.UserName = username;
            _wsTrustChannelFactory.Credentials.UserName.Password = password;
        }

        public IWSTrustChannelContract CreateChannel()
        {
            return _wsTrustChannelFactory.CreateChannel();
        }

        public void Abort()
        {
            _wsTrustChannelFactory.Abort();
        }

        public void Close()
        {
            _wsTrustChannelFactory.Close();
        }

        public CommunicationState State => _wsTrustChannelFactory.State;
    }
}
