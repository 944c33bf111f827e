using System;
using System.IdentityModel.Tokens;
using System.ServiceModel;

namespace Solbetia.Online.Foundation.ClientExtensions.Security
{
    /// <summary>
    /// Channel factories for the online services, called with an issued (federated) security token: the token is
    /// attached to each call by CreateChannelWithIssuedToken; the binding is plain HTTP or, for https addresses,
    /// HTTP over TLS, with room for large BOM messages.
    /// </summary>
    public static class FederatedWCFClient<T>
    {
        public static ChannelFactory<T> CreateFactory(SecurityToken token, EndpointAddress endPointAddress)
        {
            if (token == null)
                throw new ArgumentNullException(nameof(token));
            var binding = new BasicHttpBinding(endPointAddress.Uri.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                SendTimeout = TimeSpan.FromMinutes(10)
            };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return new ChannelFactory<T>(binding, endPointAddress);
        }
    }
}
