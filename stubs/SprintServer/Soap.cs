// Stand-in for the Sprint server's SOAP services (SxRevisions.asmx, document/literal, namespace http://solbetia.com/SX)
// as 009's legacy proxies call them through 125's compression extension: the envelope arrives and leaves as Base64
// of a zip holding one "SoapBody" entry. See SprintServer.cs for the start line.
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace SprintServer
{
    public partial class SprintServer
    {
        private static readonly XNamespace Sx = "http://solbetia.com/SX";

        private string Soap(string action, string user, string body)
        {
            bool zipped = !body.TrimStart().StartsWith("<");
            var call = XDocument.Parse(zipped ? Unzip(body) : body).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            Func<string, string> arg = n => (string)call.Element(Sx + n);
            string op = call.Name.LocalName;
            var reply = new XElement(Sx + (op + "Response"));
            Status s;
            switch (op)
            {
                case "CreateAndCheckout":
                    {
                        string[] ids; string co, baseline;
                        var names = call.Element(Sx + "projNames")?.Elements().Select(e => e.Value).ToArray();
                        s = Store.CreateAndCheckout(user, names, out ids, out co, out baseline);
                        reply.Add(Result(op, s), new XElement(Sx + "OutArrProjectID", (ids ?? new string[0]).Select(i => new XElement(Sx + "string", i))),
                            Value("checkoutRev", co), Value("newBaselineRev", baseline), StatusElement(s));
                        break;
                    }
                case "Checkin":
                    {
                        string rev;
                        s = Store.Checkin(user, arg("baselineRev"), arg("checkoutRev"), arg("CheckinComments"), arg("CheckinLabel"), out rev);
                        reply.Add(Result(op, s), Value("baselineRevOut", rev), StatusElement(s));
                        break;
                    }
                case "Checkout":
                    {
                        string co;
                        s = Store.Checkout(user, 0, arg("baseLineRev"), out co);
                        reply.Add(Result(op, s), Value("checkOutRev", co), Value("checkoutUserList", co == null ? null : user), StatusElement(s));
                        break;
                    }
                case "GetRevisions":
                case "GetRevisionsWithPredicate":
                    {
                        DataTable table;
                        bool predicate = op == "GetRevisionsWithPredicate";
                        s = Store.GetRevisions((long?)call.Element(Sx + "projectID") ?? 0, predicate ? (int?)call.Element(Sx + "predicateMode") ?? -1 : -1,
                            (int?)call.Element(Sx + "topRows") ?? 0, (DateTime?)call.Element(Sx + "fromDate") ?? DateTime.MinValue, (DateTime?)call.Element(Sx + "toDate") ?? DateTime.MaxValue, out table);
                        reply.Add(Result(op, s));
                        if (table != null) reply.Add(Table("revisions", table));
                        reply.Add(StatusElement(s));
                        break;
                    }
                case "GetProjectHierarchy":
                    {
                        string xml;
                        s = Store.GetHierarchy(arg("CurrentProject"), out xml);
                        reply.Add(Result(op, s));
                        if (xml != null) reply.Add(new XElement(Sx + "ProjectTree", XElement.Parse(xml)));
                        reply.Add(StatusElement(s));
                        break;
                    }
                case "GetServerTime":
                    s = new Status();
                    reply.Add(new XElement(Sx + "GetServerTimeResult", DateTime.Now.ToString("o")), StatusElement(s));
                    break;
                default:
                    throw new NotSupportedException("SOAP operation not offered by the stand-in: " + op);
            }
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + new XElement(soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", reply)).ToString(SaveOptions.DisableFormatting);
            return zipped ? Zip(envelope) : envelope;
        }

        private static XElement Result(string op, Status s) => new XElement(Sx + (op + "Result"), s.Ok ? "true" : "false");

        private static XElement Value(string name, string value) => value == null ? null : new XElement(Sx + name, value);

        private static XElement StatusElement(Status s) => new XElement(Sx + "status",
            new XElement(Sx + "m_status", s.Action), new XElement(Sx + "m_detailedStatus", s.Detailed),
            new XElement(Sx + "m_detailedStatusStr", ""), new XElement(Sx + "m_logMsg", s.Message), new XElement(Sx + "m_userMsg", s.Message));

        /// <summary>A DataTable as XmlSerializer writes it: its schema, then its DiffGram.</summary>
        private static XElement Table(string name, DataTable table)
        {
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement(name, Sx.NamespaceName);
                ((IXmlSerializable)table).WriteXml(w);
                w.WriteEndElement();
            }
            return XElement.Parse(sb.ToString());
        }

        private static string Unzip(string base64)
        {
            using (var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String(base64.Trim())), ZipArchiveMode.Read))
            using (var r = new StreamReader(zip.Entries[0].Open(), Encoding.UTF8))
                return r.ReadToEnd();
        }

        private static string Zip(string text)
        {
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            using (var w = new StreamWriter(zip.CreateEntry("SoapBody").Open(), new UTF8Encoding(false)))
                w.Write(text);
            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
