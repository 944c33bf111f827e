// Stands in for the WS-Trust client of Windows Identity Foundation 3.5 (namespace
// Microsoft.IdentityModel.Protocols.WSTrust): RequestSecurityToken, IWSTrustChannelContract.Issue,
// WSTrustChannelFactory and ChannelFactoryOperations.CreateChannelWithIssuedToken, the members 049, 118 and 178 call.
// Issue posts a WS-Trust 1.3 RequestSecurityToken (SOAP 1.2, WS-Addressing, a WS-Security UsernameToken with the
// factory's credentials) to the factory's address and returns the issued token as a GenericXmlSecurityToken.
// Failures surface as WCF reports them: a SOAP fault from the token service as a MessageSecurityException
// ("An unsecured or incorrectly secured fault ...") with the FaultException inside, no listener as an
// EndpointNotFoundException ("There was no endpoint listening at ..."), a 5xx without fault as a ServerTooBusy or
// CommunicationException. The transport security the binding asks for is not negotiated: the address's scheme
// (http or https) is used as given.
using System;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.IdentityModel.Tokens;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Text;
using System.Xml;

namespace Microsoft.IdentityModel.Protocols.WSTrust
{
    public class RequestSecurityToken
    {
        public string RequestType { get; set; }
        public string KeyType { get; set; }
        public EndpointAddress AppliesTo { get; set; }
    }

    public interface IWSTrustChannelContract
    {
        SecurityToken Issue(RequestSecurityToken rst);
    }

    public class WSTrustChannelFactory
    {
        private readonly EndpointAddress _address;

        public WSTrustChannelFactory(Binding binding, EndpointAddress remoteAddress)
        {
            Binding = binding;
            _address = remoteAddress;
        }

        public Binding Binding { get; }
        /// <summary>
        /// TrustVersion is kept but never read: every request is written and every reply is read as
        /// WS-Trust 1.3. WIF's factory uses the version set here, February 2005 or 1.3.
        /// </summary>
        public TrustVersion TrustVersion { get; set; } = TrustVersion.Default;
        public ClientCredentials Credentials { get; } = new ClientCredentials();
        public CommunicationState State { get; private set; } = CommunicationState.Created;

        public IWSTrustChannelContract CreateChannel()
        {
            if (State == CommunicationState.Closed)
                throw new ObjectDisposedException(GetType().FullName);
            State = CommunicationState.Opened;
            return new Channel(this);
        }

        public void Abort() => State = CommunicationState.Closed;
        public void Close() => State = CommunicationState.Closed;

        private class Channel : IWSTrustChannelContract
        {
            private const string Soap = "http://www.w3.org/2003/05/soap-envelope";
            private const string Addressing = "http://www.w3.org/2005/08/addressing";
            private const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
            private const string Trust13 = "http://docs.oasis-open.org/ws-sx/ws-trust/200512";
            private const string Policy = "http://schemas.xmlsoap.org/ws/2004/09/policy";
            private readonly WSTrustChannelFactory _factory;

            public Channel(WSTrustChannelFactory factory) { _factory = factory; }

            public SecurityToken Issue(RequestSecurityToken rst)
            {
                Uri to = _factory._address.Uri;
                string body = Envelope(to, rst);
                var request = (HttpWebRequest)WebRequest.Create(to);
                request.Method = "POST";
                request.ContentType = "application/soap+xml; charset=utf-8; action=\"" + Trust13 + "/RST/Issue\"";
                var timeout = _factory.Binding != null ? _factory.Binding.SendTimeout : TimeSpan.FromMinutes(1);
                request.Timeout = (int)Math.Min(timeout.TotalMilliseconds, int.MaxValue);
                string reply;
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    using (var s = request.GetRequestStream())
                        s.Write(bytes, 0, bytes.Length);
                    using (var response = (HttpWebResponse)request.GetResponse())
                        reply = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    var response = (HttpWebResponse)ex.Response;
                    string text = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                    string fault = FaultReason(text);
                    if (fault != null)
                        throw new MessageSecurityException("An unsecured or incorrectly secured fault was received from the other party. See the inner FaultException for the fault code and detail.",
                            new FaultException(fault));
                    if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                        throw new ServerTooBusyException("The HTTP service located at " + to + " is unavailable.", ex);
                    throw new CommunicationException("The remote server returned an unexpected response: (" + (int)response.StatusCode + ") " + response.StatusDescription + ".", ex);
                }
                catch (WebException ex) when (ex.Status == WebExceptionStatus.ConnectFailure || ex.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    throw new EndpointNotFoundException("There was no endpoint listening at " + to + " that could accept the message. This is often caused by an incorrect address or SOAP action. See InnerException, if present, for more details.", ex);
                }
                catch (WebException ex) when (ex.Status == WebExceptionStatus.Timeout)
                {
                    throw new TimeoutException("The request channel timed out while waiting for a reply from " + to + ".", ex);
                }
                return Token(reply);
            }

            private string Envelope(Uri to, RequestSecurityToken rst)
            {
                var sb = new StringBuilder();
                using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    w.WriteStartElement("s", "Envelope", Soap);
                    w.WriteStartElement("s", "Header", Soap);
                    w.WriteElementString("a", "Action", Addressing, Trust13 + "/RST/Issue");
                    w.WriteElementString("a", "To", Addressing, to.ToString());
                    w.WriteStartElement("o", "Security", Wsse);
                    w.WriteStartElement("o", "UsernameToken", Wsse);
                    w.WriteElementString("o", "Username", Wsse, _factory.Credentials.UserName.UserName ?? "");
                    w.WriteStartElement("o", "Password", Wsse);
                    w.WriteAttributeString("Type", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText");
                    w.WriteString(_factory.Credentials.UserName.Password ?? "");
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteStartElement("s", "Body", Soap);
                    w.WriteStartElement("trust", "RequestSecurityToken", Trust13);
                    if (rst.AppliesTo != null)
                    {
                        w.WriteStartElement("wsp", "AppliesTo", Policy);
                        w.WriteStartElement("a", "EndpointReference", Addressing);
                        w.WriteElementString("a", "Address", Addressing, rst.AppliesTo.Uri.ToString());
                        w.WriteEndElement();
                        w.WriteEndElement();
                    }
                    if (!string.IsNullOrEmpty(rst.KeyType))
                        w.WriteElementString("trust", "KeyType", Trust13, rst.KeyType);
                    w.WriteElementString("trust", "RequestType", Trust13, rst.RequestType ?? Trust13 + "/Issue");
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                return sb.ToString();
            }

            private static string FaultReason(string text)
            {
                try
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(text);
                    var ns = new XmlNamespaceManager(doc.NameTable);
                    ns.AddNamespace("s", Soap);
                    var reason = doc.SelectSingleNode("//s:Fault/s:Reason/s:Text", ns);
                    return reason?.InnerText;
                }
                catch (XmlException)
                {
                    return null;
                }
            }

            private static SecurityToken Token(string reply)
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.LoadXml(reply);
                var ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("trust", Trust13);
                var requested = doc.SelectSingleNode("//trust:RequestedSecurityToken", ns);
                var tokenXml = requested?.FirstChild as XmlElement;
                while (requested != null && tokenXml == null && requested.ChildNodes.Count > 0)
                    tokenXml = FirstElement(requested);
                if (tokenXml == null)
                    throw new FaultException("The token service's reply holds no RequestedSecurityToken.");
                DateTime created = DateTime.UtcNow, expires = DateTime.UtcNow.AddHours(1);
                ns.AddNamespace("wsu", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
                var c = doc.SelectSingleNode("//trust:Lifetime/wsu:Created", ns);
                var e = doc.SelectSingleNode("//trust:Lifetime/wsu:Expires", ns);
                if (c != null) created = XmlConvert.ToDateTime(c.InnerText, XmlDateTimeSerializationMode.Utc);
                if (e != null) expires = XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Utc);
                // The token gets no proof token, no internal or external token reference and no
                // authorization policies. WIF's client builds these from the reply's
                // RequestedProofToken and its attached and unattached references.
                return new GenericXmlSecurityToken(tokenXml, null, created, expires, null, null,
                    new ReadOnlyCollection<IAuthorizationPolicy>(new IAuthorizationPolicy[0]));
            }

            private static XmlElement FirstElement(XmlNode node)
            {
                foreach (XmlNode child in node.ChildNodes)
                    if (child is XmlElement el)
                        return el;
                return null;
            }
        }
    }

    /// <summary>
    /// Channels that carry an issued token: each outgoing message gets a WS-Security header holding the token's XML.
    /// </summary>
    public static class ChannelFactoryOperations
    {
        public static T CreateChannelWithIssuedToken<T>(this ChannelFactory<T> factory, SecurityToken issuedToken)
        {
            var xml = issuedToken as GenericXmlSecurityToken;
            // Any token other than a GenericXmlSecurityToken is refused here, while WIF's method
            // accepts other issued tokens.
            if (xml == null)
                throw new ArgumentException("Only an XML issued token can be carried.", nameof(issuedToken));
            // The token is attached only once, as an endpoint behavior, while the factory is still
            // Created. Every channel of the factory then sends that first token, and tokens passed
            // in later calls are ignored. WIF's method instead sets the given token on each
            // channel it creates.
            if (factory.State == CommunicationState.Created && !factory.Endpoint.Behaviors.Contains(typeof(IssuedTokenBehavior)))
                factory.Endpoint.Behaviors.Add(new IssuedTokenBehavior(xml.TokenXml));
            return factory.CreateChannel();
        }

        private class IssuedTokenBehavior : IEndpointBehavior, System.ServiceModel.Dispatcher.IClientMessageInspector
        {
            private readonly XmlElement _token;
            public IssuedTokenBehavior(XmlElement token) { _token = token; }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime) => clientRuntime.MessageInspectors.Add(this);
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher) { }
            public void Validate(ServiceEndpoint endpoint) { }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                request.Headers.Add(new TokenHeader(_token));
                return null;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState) { }
        }

        /// <summary>The WS-Security header, holding the token element itself.</summary>
        private class TokenHeader : MessageHeader
        {
            private readonly XmlElement _token;
            public TokenHeader(XmlElement token) { _token = token; }
            public override string Name => "Security";
            public override string Namespace => "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
            protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion) => _token.WriteTo(writer);
        }
    }
}

namespace Microsoft.IdentityModel.Protocols.WSTrust.Bindings
{
    /// <summary>The WS-Trust binding for a username and password; only SecurityMode is set by its callers.</summary>
    public class UserNameWSTrustBinding : Binding
    {
        public UserNameWSTrustBinding() : this(System.ServiceModel.SecurityMode.Message) { }
        public UserNameWSTrustBinding(System.ServiceModel.SecurityMode securityMode) { SecurityMode = securityMode; }

        public System.ServiceModel.SecurityMode SecurityMode { get; set; }
        public override string Scheme => SecurityMode == System.ServiceModel.SecurityMode.Transport || SecurityMode == System.ServiceModel.SecurityMode.TransportWithMessageCredential ? "https" : "http";

        public override BindingElementCollection CreateBindingElements()
        {
            // No security binding element is added, so messages carry only the text encoding and
            // the transport. WIF's binding also adds a security binding element for the chosen
            // SecurityMode and the username credential.
            return new BindingElementCollection
            {
                new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8),
                Scheme == "https" ? new HttpsTransportBindingElement() : new HttpTransportBindingElement()
            };
        }
    }
}
