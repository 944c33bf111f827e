/*
 * Abstracts a WS-Trust channel factory so the token service can take an injected one; calls run
 * Init, SetCredentials, CreateChannel, then Close or Abort depending on State.
 */
using Microsoft.IdentityModel.Protocols.WSTrust;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Solbetia.Security
{
    public interface IWSTrustChannelFactory
    {
        void Init(Binding binding, EndpointAddress remoteAddress);

        void SetCredentials(bool supportInteractive, string username, string password);

        IWSTrustChannelContract CreateChannel();

        void Abort();

        void Close();

        CommunicationState State { get; }
    }
}
