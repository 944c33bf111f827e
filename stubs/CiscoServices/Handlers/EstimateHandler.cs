// Stand-in for the CCW estimate services (EWS, OAGIS 10 Quote BOD): createEstimate,
// updateEstimate, acquireEstimate, listEstimate and shareEstimate. An estimate keeps the lines it was sent,
// priced from the price book in the currency of the price list named in the request (GLUS in USD,
// GLEMEA in EUR); each unknown part number gets an ERROR message and makes the estimate Invalid.
// A share names a stored estimate and its recipients (CCO ID or e-mail, RW or RO); they are kept
// (StandInServer.SharedWith) and acknowledged with Success, an unknown estimate with its not-found message.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using static CiscoServices.Soap;

namespace CiscoServices
{
    public class EstimateHandler : IServiceHandler
    {
        readonly TokenHandler tokens;
        readonly PriceBook prices;
        readonly ConcurrentDictionary<string, XElement> estimates = new ConcurrentDictionary<string, XElement>();
        readonly ConcurrentDictionary<string, List<string>> shares;
        int counter = 5000;

        /// <summary>Stored estimates (OAGIS 10 Quote elements) by ID; the quote services read them too.</summary>
        public static ConcurrentDictionary<string, XElement> Shared { get; private set; }

        public EstimateHandler(TokenHandler tokens, PriceBook prices, ConcurrentDictionary<string, List<string>> shares)
        {
            this.tokens = tokens;
            this.prices = prices;
            this.shares = shares;
            Shared = estimates;
        }

        public IEnumerable<string> Prefixes { get { return new[] { "/ccw/estimate/" }; } }

        public void Handle(HttpExchange ex)
        {
            string user = tokens.Authorize(ex);
            if (user == null) return;
            XElement header;
            var body = RequestBody(ex, out header);
            if (body == null) { Fault(ex, "empty request"); return; }
            XNamespace ns = body.Name.Namespace;
            string op = ex.Path.Substring("/ccw/estimate/".Length);
            var quote = Child(Child(body, "DataArea"), "Quote");
            string id = Find(quote, "QuoteHeader", "ID");
            switch (op)
            {
                case "createEstimate":
                case "updateEstimate":
                    {
                        if (op == "updateEstimate" && (id == null || !estimates.ContainsKey(id)))
                        {
                            Reply(ex, header, Ack(ns, body, NotFound(ns, id)));
                            return;
                        }
                        if (op == "createEstimate") id = "EST" + System.Threading.Interlocked.Increment(ref counter);
                        var stored = Price(ns, quote, id, user);
                        estimates[id] = stored;
                        Reply(ex, header, Ack(ns, body, new XElement(stored)));
                        break;
                    }
                case "acquireEstimate":
                    {
                        XElement stored;
                        Reply(ex, header, Ack(ns, body, id != null && estimates.TryGetValue(id, out stored) ? new XElement(stored) : NotFound(ns, id)));
                        break;
                    }
                case "shareEstimate":
                    {
                        if (id == null || !estimates.ContainsKey(id))
                        {
                            Reply(ex, header, Ack(ns, body, NotFound(ns, id)));
                            return;
                        }
                        shares[id] = Child(quote, "QuoteHeader").Elements().Where(e => e.Name.LocalName == "Extension")
                            .Select(e => (string)Child(e, "ID")?.Attribute("typeCode") + ":" + Find(e, "ID") + " " + Find(e, "ValueText")).ToList();
                        Reply(ex, header, new XElement(ns + "AcknowledgeQuote", Copy(Child(body, "ApplicationArea")), new XElement(ns + "DataArea",
                            new XElement(ns + "Acknowledge", new XElement(ns + "ResponseCriteria", new XElement(ns + "ChangeStatus", new XElement(ns + "Reason", "Success")))))));
                        break;
                    }
                case "listEstimate":
                    {
                        var area = new XElement(ns + "DataArea", estimates.OrderBy(kv => kv.Key).Select(kv =>
                            new XElement(ns + "Quote", new XElement(Child(kv.Value, "QuoteHeader")))));
                        Reply(ex, header, new XElement(ns + "ShowQuote", Copy(Child(body, "ApplicationArea")), area));
                        break;
                    }
                default:
                    Fault(ex, "unknown operation " + op);
                    break;
            }
        }

        static XElement Ack(XNamespace ns, XElement request, XElement quote)
        {
            return new XElement(ns + "AcknowledgeQuote", Copy(Child(request, "ApplicationArea")),
                new XElement(ns + "DataArea", new XElement(ns + "Acknowledge"), quote));
        }

        static XElement Message(XNamespace ns, string id, string severity, string text)
        {
            return new XElement(ns + "Message",
                new XElement(ns + "Description", text),
                new XElement(ns + "Extension", new XElement(ns + "ValueText", new XAttribute("typeCode", "MessageSeverity"), severity)),
                new XElement(ns + "ID", id));
        }

        static XElement NotFound(XNamespace ns, string id)
        {
            return new XElement(ns + "Quote", new XElement(ns + "QuoteHeader",
                Message(ns, "ES012", "ERROR", string.Format("Estimate {0} was not found.", id))));
        }

        /// <summary>The estimate as stored: the request's quote with ID, dates, status and prices.</summary>
        XElement Price(XNamespace ns, XElement quote, string id, string user)
        {
            var q = new XElement(quote);
            var head = Child(q, "QuoteHeader");
            if (head == null) { head = new XElement(ns + "QuoteHeader"); q.AddFirst(head); }
            string plName = head.Elements().Where(e => e.Name.LocalName == "Extension").SelectMany(e => e.Elements())
                .FirstOrDefault(e => (string)e.Attribute("typeCode") == "PriceListShortName")?.Value;
            bool euro = string.Equals(plName, "GLEMEA", StringComparison.OrdinalIgnoreCase);
            string currency = euro ? "EUR" : "USD";
            decimal rate = euro ? 0.92m : 1m;
            var messages = new List<XElement>();
            foreach (var line in q.Elements().Where(e => e.Name.LocalName == "QuoteLine"))
            {
                var item = Child(line, "Item");
                string pn = Child(item, "ID")?.Value;
                decimal qty;
                var qtyText = item?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Quantity")?.Value;
                if (!decimal.TryParse(qtyText, NumberStyles.Number, CultureInfo.InvariantCulture, out qty)) qty = 1;
                var part = prices.Find(pn);
                Child(line, "UnitPrice")?.Remove();
                Child(line, "ExtendedAmount")?.Remove();
                if (part == null)
                {
                    messages.Add(Message(ns, "ES020", "ERROR", string.Format("{0} is not a valid product number.", pn)));
                    continue;
                }
                decimal unit = Math.Round(part.ListPrice * rate, 2);
                line.AddFirst(new XElement(ns + "ExtendedAmount", new XAttribute("currencyCode", currency), Money(unit * qty)));
                line.Add(new XElement(ns + "UnitPrice", new XElement(ns + "UnitAmount", new XAttribute("currencyCode", currency), Money(unit))));
            }
            string now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            foreach (var name in new[] { "ID", "DocumentDateTime", "LastModificationDateTime", "Status", "Message" })
                head.Elements().Where(e => e.Name.LocalName == name).Remove();
            var ext = head.Elements().FirstOrDefault(e => e.Name.LocalName == "Extension");
            if (ext == null) { ext = new XElement(ns + "Extension"); head.Add(ext); }
            ext.Add(new XElement(ns + "ValueText", new XAttribute("typeCode", "AccessKey"), "AK-" + id));
            if (!ext.Elements().Any(e => (string)e.Attribute("typeCode") == "Estimate Name"))
                ext.Add(new XElement(ns + "ValueText", new XAttribute("typeCode", "Estimate Name"), id));
            head.Add(new XElement(ns + "DocumentDateTime", now));
            head.Add(new XElement(ns + "ID", new XAttribute("typeCode", "Estimate ID"), id));
            head.Add(new XElement(ns + "LastModificationDateTime", now));
            head.Add(messages);
            head.Add(new XElement(ns + "Party", new XAttribute("role", "EstimateOwner"),
                new XElement(ns + "Contact", new XElement(ns + "ID", user))));
            head.Add(new XElement(ns + "Status", new XElement(ns + "Code", new XAttribute("typeCode", "EstimateStatus"), messages.Count == 0 ? "VALID" : "INVALID")));
            return q;
        }

        static string Money(decimal d) { return d.ToString("0.00", CultureInfo.InvariantCulture); }
    }
}
