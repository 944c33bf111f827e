// Stand-in for the SOAP 1.1 framing of Cisco's B2B services: reads the request envelope and writes
// the reply envelope (the request's ebMS Messaging header is sent back, as the services do).
using System.Linq;
using System.Xml.Linq;

namespace CiscoServices
{
    public static class Soap
    {
        public static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
        public static readonly XNamespace O9 = "http://www.openapplications.org/oagis/9";
        public static readonly XNamespace O10 = "http://www.openapplications.org/oagis/10";
        public static readonly XNamespace B2B = "urn:cisco:b2b:bod:services:1.0";

        /// <summary>The first element of the request's SOAP body, or null when there is none.</summary>
        public static XElement RequestBody(HttpExchange ex, out XElement header)
        {
            var env = XDocument.Parse(ex.BodyText).Root;
            header = env.Element(Env + "Header");
            return env.Element(Env + "Body")?.Elements().FirstOrDefault();
        }

        public static void Reply(HttpExchange ex, XElement requestHeader, XElement body)
        {
            var env = new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Env.NamespaceName));
            if (requestHeader != null) env.Add(new XElement(requestHeader));
            env.Add(new XElement(Env + "Body", body));
            ex.Reply(200, "text/xml; charset=utf-8", env.ToString(SaveOptions.DisableFormatting));
        }

        public static void Fault(HttpExchange ex, string message)
        {
            var env = new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Env.NamespaceName),
                new XElement(Env + "Body", new XElement(Env + "Fault",
                    new XElement("faultcode", "s:Client"), new XElement("faultstring", message))));
            ex.Reply(500, "text/xml; charset=utf-8", env.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>Text of the first descendant with this local name, or null.</summary>
        public static string Find(XElement e, params string[] path)
        {
            XElement cur = e;
            foreach (var name in path)
            {
                cur = cur?.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            }
            return cur?.Value;
        }

        /// <summary>A copy of e, or null.</summary>
        public static XElement Copy(XElement e)
        {
            return e == null ? null : new XElement(e);
        }

        public static XElement Child(XElement e, string localName)
        {
            return e?.Elements().FirstOrDefault(x => x.Name.LocalName == localName);
        }
    }
}
