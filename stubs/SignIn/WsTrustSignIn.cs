// Stands in for the vendor's WS-Trust 1.3 sign-in services (the DravoVex identity server, the QuoteXpert federation
// service): answers an Issue request that carries a WS-Security UsernameToken. The user it is configured with gets a
// SAML 1.1 assertion for the relying party named in AppliesTo; any other user or password gets the SOAP fault an
// ADFS-style service returns (ID3242). Issued assertions are kept in memory, so the relying-party stand-ins of the
// same process accept a token only if this service issued it, for that relying party, and it has not expired.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace SignIn
{
    /// <summary>
    /// Handle reads the request body as UTF-8 and writes back whatever Issue returns, with its
    /// status. Issue parses the envelope and answers malformed XML or a missing
    /// RequestSecurityToken with a sender fault. It matches the user name ignoring case but the
    /// password exactly, then records a fresh AssertionID with the configured user, the AppliesTo
    /// address (empty when absent) and an expiry of now plus Lifetime, under a lock on that table.
    /// Validate reads AssertionID from the token's root element and returns the recorded user only
    /// while that expiry lies ahead and the audience matches, ignoring case. Changing Lifetime
    /// affects only tokens issued afterwards.
    /// </summary>
    public class WsTrustSignIn
    {
        private const string Soap = "http://www.w3.org/2003/05/soap-envelope";
        private const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string Trust = "http://docs.oasis-open.org/ws-sx/ws-trust/200512";
        private const string Addressing = "http://www.w3.org/2005/08/addressing";
        private const string Saml = "urn:oasis:names:tc:SAML:1.0:assertion";
        public const string RejectedReason = "ID3242: The security token could not be authenticated or authorized.";

        private readonly string _issuer;
        private readonly string _user;
        private readonly string _password;
        private readonly Dictionary<string, Tuple<string, string, DateTime>> _issued = new Dictionary<string, Tuple<string, string, DateTime>>();

        public WsTrustSignIn(string issuer, string user, string password, TimeSpan lifetime)
        {
            _issuer = issuer;
            _user = user;
            _password = password;
            Lifetime = lifetime;
        }

        public TimeSpan Lifetime { get; set; }

        /// <summary>Answers one HTTP request to the token endpoint.</summary>
        public void Handle(HttpListenerContext ctx)
        {
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            int status;
            string reply = Issue(body, out status);
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/soap+xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>Returns the RSTR (status 200) or a SOAP fault (status 500) for an RST envelope.</summary>
        public string Issue(string envelope, out int status)
        {
            var doc = new XmlDocument();
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", Soap);
            ns.AddNamespace("o", Wsse);
            ns.AddNamespace("t", Trust);
            ns.AddNamespace("a", Addressing);
            try
            {
                doc.LoadXml(envelope);
            }
            catch (XmlException)
            {
                status = 500;
                return Fault("s:Sender", "The request is not a SOAP envelope.");
            }
            string user = doc.SelectSingleNode("//o:UsernameToken/o:Username", ns)?.InnerText;
            string password = doc.SelectSingleNode("//o:UsernameToken/o:Password", ns)?.InnerText;
            string audience = doc.SelectSingleNode("//t:RequestSecurityToken/*[local-name()='AppliesTo']//a:Address", ns)?.InnerText ?? "";
            if (doc.SelectSingleNode("//t:RequestSecurityToken", ns) == null)
            {
                status = 500;
                return Fault("s:Sender", "The request holds no RequestSecurityToken.");
            }
            if (!string.Equals(user, _user, StringComparison.OrdinalIgnoreCase) || password != _password)
            {
                status = 500;
                return Fault("s:Sender", RejectedReason);
            }
            DateTime now = DateTime.UtcNow, expires = now + Lifetime;
            string id = "_" + Guid.NewGuid().ToString("N");
            lock (_issued)
                _issued[id] = Tuple.Create(_user, audience, expires);
            status = 200;
            string created = XmlConvert.ToString(now, XmlDateTimeSerializationMode.Utc);
            string expiry = XmlConvert.ToString(expires, XmlDateTimeSerializationMode.Utc);
            string assertion =
                "<saml:Assertion MajorVersion=\"1\" MinorVersion=\"1\" AssertionID=\"" + id + "\" Issuer=\"" + Esc(_issuer) + "\" IssueInstant=\"" + created + "\" xmlns:saml=\"" + Saml + "\">" +
                "<saml:Conditions NotBefore=\"" + created + "\" NotOnOrAfter=\"" + expiry + "\"><saml:AudienceRestrictionCondition><saml:Audience>" + Esc(audience) + "</saml:Audience></saml:AudienceRestrictionCondition></saml:Conditions>" +
                "<saml:AttributeStatement><saml:Subject><saml:NameIdentifier>" + Esc(_user) + "</saml:NameIdentifier><saml:SubjectConfirmation><saml:ConfirmationMethod>urn:oasis:names:tc:SAML:1.0:cm:bearer</saml:ConfirmationMethod></saml:SubjectConfirmation></saml:Subject>" +
                "<saml:Attribute AttributeName=\"name\" AttributeNamespace=\"http://schemas.xmlsoap.org/ws/2005/05/identity/claims\"><saml:AttributeValue>" + Esc(_user) + "</saml:AttributeValue></saml:Attribute></saml:AttributeStatement>" +
                "</saml:Assertion>";
            return "<s:Envelope xmlns:s=\"" + Soap + "\" xmlns:a=\"" + Addressing + "\"><s:Header><a:Action s:mustUnderstand=\"1\">" + Trust + "/RSTRC/IssueFinal</a:Action></s:Header><s:Body>" +
                "<trust:RequestSecurityTokenResponseCollection xmlns:trust=\"" + Trust + "\"><trust:RequestSecurityTokenResponse>" +
                "<trust:Lifetime><wsu:Created xmlns:wsu=\"" + Wsu + "\">" + created + "</wsu:Created><wsu:Expires xmlns:wsu=\"" + Wsu + "\">" + expiry + "</wsu:Expires></trust:Lifetime>" +
                "<wsp:AppliesTo xmlns:wsp=\"http://schemas.xmlsoap.org/ws/2004/09/policy\"><a:EndpointReference><a:Address>" + Esc(audience) + "</a:Address></a:EndpointReference></wsp:AppliesTo>" +
                "<trust:RequestedSecurityToken>" + assertion + "</trust:RequestedSecurityToken>" +
                "<trust:TokenType>urn:oasis:names:tc:SAML:1.0:assertion</trust:TokenType><trust:RequestType>" + Trust + "/Issue</trust:RequestType><trust:KeyType>" + Trust + "/Bearer</trust:KeyType>" +
                "</trust:RequestSecurityTokenResponse></trust:RequestSecurityTokenResponseCollection></s:Body></s:Envelope>";
        }

        /// <summary>
        /// The user an assertion was issued to, or null when this service did not issue it, it was issued for another
        /// relying party, or it has expired.
        /// </summary>
        public string Validate(string tokenXml, string audience)
        {
            if (string.IsNullOrEmpty(tokenXml))
                return null;
            string id;
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(tokenXml);
                id = doc.DocumentElement?.GetAttribute("AssertionID");
            }
            catch (XmlException)
            {
                return null;
            }
            Tuple<string, string, DateTime> entry;
            lock (_issued)
                if (id == null || !_issued.TryGetValue(id, out entry))
                    return null;
            if (entry.Item3 <= DateTime.UtcNow || !string.Equals(entry.Item2, audience, StringComparison.OrdinalIgnoreCase))
                return null;
            return entry.Item1;
        }

        private static string Fault(string code, string reason)
        {
            return "<s:Envelope xmlns:s=\"" + Soap + "\"><s:Body><s:Fault><s:Code><s:Value>" + code + "</s:Value></s:Code>" +
                "<s:Reason><s:Text xml:lang=\"en-US\">" + Esc(reason) + "</s:Text></s:Reason></s:Fault></s:Body></s:Envelope>";
        }

        private static string Esc(string s) => System.Security.SecurityElement.Escape(s ?? "");
    }
}
