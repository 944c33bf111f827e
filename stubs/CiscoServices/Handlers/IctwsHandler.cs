// Stand-in for Cisco's ICTWS (configuration reference codes), SOAP 1.1 at /GCT/sparx/services/ICTWS.
// prepareConfigSet takes one XML document as text: a CiscoConfigRequest (or CiscoListBomRequest)
// whose PayLoad lists ProductLineItem elements (LineNumber, ProductName, Quantity, CiscoProductPath,
// ProductType). It answers a CiscoConfigResponse (CiscoListBomResponse) whose lines carry a
// CiscoProductReference made from the line's path, kind and part number. A part number not in the
// price book fails the whole request: Status FAILURE, with a message and one error per such part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using static CiscoServices.Soap;

namespace CiscoServices
{
    public class IctwsHandler : IServiceHandler
    {
        static readonly XNamespace Ws = "http://www.cisco.com/gct/sparx/services/ICTWS";
        static readonly XNamespace Cfg = "http://www.cisco.com/gct/sparx/configurator";
        readonly PriceBook prices;

        public IctwsHandler(PriceBook prices)
        {
            this.prices = prices;
        }

        public IEnumerable<string> Prefixes { get { return new[] { "/GCT/sparx/services/ICTWS" }; } }

        public void Handle(HttpExchange ex)
        {
            XElement header;
            var body = RequestBody(ex, out header);
            if (body == null || body.Name != Ws + "prepareConfigSetReq") { Fault(ex, "unknown operation " + body?.Name.LocalName); return; }
            XDocument request;
            try { request = XDocument.Parse(body.Value); }
            catch (System.Xml.XmlException e) { Fault(ex, "request is not XML: " + e.Message); return; }
            Reply(ex, null, new XElement(Ws + "prepareConfigSetResp", Answer(request.Root).ToString(SaveOptions.DisableFormatting)));
        }

        XElement Answer(XElement request)
        {
            bool listBom = request.Name.LocalName == "CiscoListBomRequest";
            var lines = request.Element(Cfg + "PayLoad")?.Elements(Cfg + "ProductLineItem").ToList() ?? new List<XElement>();
            var unknown = lines.Select(l => (string)l.Element(Cfg + "ProductName")).Where(p => prices.Find(p) == null).Distinct().ToList();
            var answer = new XElement(Cfg + (listBom ? "CiscoListBomResponse" : "CiscoConfigResponse"));
            if (unknown.Count > 0)
            {
                answer.Add(new XElement(Cfg + "Header",
                    new XElement(Cfg + "Status", "FAILURE"),
                    new XElement(Cfg + "Message", "The configuration is not valid.")),
                    new XElement(Cfg + "Errors", unknown.Select(p => new XElement(Cfg + "Error", p + " is not a valid product number."))));
                return answer;
            }
            answer.Add(new XElement(Cfg + "Header", new XElement(Cfg + "Status", "SUCCESS")),
                new XElement(Cfg + "PayLoad", lines.Select(l => new XElement(Cfg + "ProductLineItem",
                    new XElement(l.Element(Cfg + "LineNumber")),
                    new XElement(l.Element(Cfg + "CiscoProductPath")),
                    new XElement(l.Element(Cfg + "ProductType")),
                    new XElement(Cfg + "CiscoProductReference", Reference(l))))));
            return answer;
        }

        /// <summary>The same line always gets the same code: a hash of its path, kind and part number.</summary>
        static string Reference(XElement line)
        {
            string key = (string)line.Element(Cfg + "CiscoProductPath") + "|" + (string)line.Element(Cfg + "ProductType") + "|" + (string)line.Element(Cfg + "ProductName");
            using (var sha = SHA1.Create())
                return "REF-" + BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(key)), 0, 6).Replace("-", "");
        }
    }
}
