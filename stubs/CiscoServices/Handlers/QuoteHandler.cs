// Stand-in for the CCW quote services (B2B, OAGIS 9 Quote BOD): listQuote and acquireQuote.
// A quote is made from an estimate created on the stand-in (same ID): its lines, quantities and
// prices; an ID that names no estimate gets the service's GEN001 "not found" message.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static CiscoServices.Soap;

namespace CiscoServices
{
    public class QuoteHandler : IServiceHandler
    {
        readonly TokenHandler tokens;
        readonly PriceBook prices;

        public QuoteHandler(TokenHandler tokens, PriceBook prices)
        {
            this.tokens = tokens;
            this.prices = prices;
        }

        public IEnumerable<string> Prefixes { get { return new[] { "/ccw/quote/" }; } }

        public void Handle(HttpExchange ex)
        {
            if (tokens.Authorize(ex) == null) return;
            XElement header;
            var body = RequestBody(ex, out header);
            if (body == null) { Fault(ex, "empty request"); return; }
            string op = ex.Path.Substring("/ccw/quote/".Length);
            var estimates = EstimateHandler.Shared;
            IEnumerable<XElement> quotes;
            if (op == "listQuote")
            {
                quotes = estimates.OrderBy(kv => kv.Key).Select(kv => ToQuote(kv.Key, kv.Value, false));
            }
            else if (op == "acquireQuote")
            {
                string id = body.Descendants().FirstOrDefault(e => e.Name.LocalName == "DocumentID")?.Elements().FirstOrDefault()?.Value;
                XElement est;
                quotes = new[] { id != null && estimates.TryGetValue(id, out est) ? ToQuote(id, est, true) : NotFound(id) };
            }
            else
            {
                Fault(ex, "unknown operation " + op);
                return;
            }
            var reply = new XElement(body.Name.Namespace + "ShowQuote", Copy(Child(body, "ApplicationArea")),
                new XElement(O9 + "DataArea", quotes, new XElement(O9 + "Show")));
            Reply(ex, header, reply);
        }

        static XElement NotFound(string id)
        {
            return new XElement(O9 + "Quote", new XElement(O9 + "QuoteHeader",
                new XElement(O9 + "DocumentID", new XElement(O9 + "ID", id)),
                new XElement(O9 + "UserArea", new XElement(B2B + "CiscoExtensions", new XElement(B2B + "CiscoHeader",
                    new XElement(B2B + "ConfigurationMessages",
                        new XElement(O9 + "CiscoType4OAGI", "ERROR"),
                        new XElement(O9 + "ID", "GEN001"),
                        new XElement(O9 + "Description", string.Format("Quote {0} was not found.", id))))))));
        }

        /// <summary>The OAGIS 9 quote for a stored (OAGIS 10) estimate.</summary>
        XElement ToQuote(string id, XElement estimate, bool withLines)
        {
            var head = Child(estimate, "QuoteHeader");
            string plName = head.Descendants().FirstOrDefault(e => (string)e.Attribute("typeCode") == "PriceListShortName")?.Value ?? "GLUS";
            string country = head.Descendants().FirstOrDefault(e => e.Name.LocalName == "CountryCode")?.Value;
            var qh = new XElement(O9 + "QuoteHeader",
                new XElement(O9 + "DocumentDateTime", Child(head, "DocumentDateTime")?.Value),
                new XElement(O9 + "DocumentID", new XElement(O9 + "ID", id)),
                new XElement(O9 + "LastModificationDateTime", Child(head, "LastModificationDateTime")?.Value),
                country == null ? null : new XElement(O9 + "Party", new XAttribute("role", "InstallAddress"), new XAttribute("category", "InstallAddress"),
                    new XElement(O9 + "Location", new XElement(O9 + "Address", new XElement(O9 + "CountryCode", country)))),
                new XElement(O9 + "Status", new XElement(O9 + "Code", new XAttribute("listName", "QuoteStatus"), "APPROVED")),
                new XElement(O9 + "UserArea", new XElement(B2B + "CiscoExtensions", new XElement(B2B + "CiscoHeader",
                    new XElement(B2B + "PriceList",
                        new XElement(B2B + "Description", plName == "GLEMEA" ? "Global Price List EMEA" : "Global Price List US"),
                        new XElement(B2B + "ID", plName == "GLEMEA" ? "1110" : "1109"),
                        new XElement(B2B + "ShortName", plName))))));
            var quote = new XElement(O9 + "Quote", qh);
            if (!withLines) return quote;
            foreach (var line in estimate.Elements().Where(e => e.Name.LocalName == "QuoteLine"))
            {
                var item = Child(line, "Item");
                string pn = Child(item, "ID")?.Value;
                var part = prices.Find(pn);
                string lineNo = Child(line, "LineNumberID")?.Value;
                string parent = item?.Descendants().FirstOrDefault(e => e.Name.LocalName == "ParentID")?.Value ?? "0";
                string qty = item?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Quantity")?.Value ?? "1";
                var unit = Child(Child(line, "UnitPrice"), "UnitAmount");
                var ext = Child(line, "ExtendedAmount");
                string kind = part == null ? "ATO" : part.Kind;
                quote.Add(new XElement(O9 + "QuoteLine",
                    ext == null ? null : new XElement(O9 + "ExtendedAmount", new XAttribute("currencyID", (string)ext.Attribute("currencyCode") ?? "USD"), ext.Value),
                    new XElement(O9 + "Item",
                        new XElement(O9 + "ItemID", new XElement(O9 + "ID", pn)),
                        part == null ? null : new XElement(O9 + "Description", new XAttribute("type", "ServiceLevelDescription"), part.Description),
                        new XElement(O9 + "Classification", new XElement(O9 + "Type", kind == "SERVICE" || kind == "SUBSCRIPTION" ? kind : "ATO")),
                        new XElement(O9 + "Specification", new XElement(O9 + "Property", new XElement(O9 + "ParentID", parent)))),
                    new XElement(O9 + "LineNumber", lineNo),
                    new XElement(O9 + "Quantity", new XAttribute("unitCode", "each"), qty),
                    unit == null ? null : new XElement(O9 + "UnitPrice", new XElement(O9 + "Amount", new XAttribute("currencyID", (string)unit.Attribute("currencyCode") ?? "USD"), unit.Value))));
            }
            return quote;
        }
    }
}
