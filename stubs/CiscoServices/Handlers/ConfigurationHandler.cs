// Stand-in for the CCW configuration-set services (B2B NGC, OAGIS 9): validateConfiguration,
// createConfigurationset, updateConfigurationset, getConfigurationset, shareConfigurationset and getUserProfile.
// A share names a stored configuration set and its recipients (e-mail addresses, CCO IDs); they are kept
// (StandInServer.SharedWith) and acknowledged with Success, an unknown set with Error and a message.
// Each configuration line is looked up in the price book: a known part is VALID and priced
// (unit and extended price), an unknown one is INVALID with an ERROR message on the line.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using static CiscoServices.Soap;

namespace CiscoServices
{
    public class ConfigurationHandler : IServiceHandler
    {
        readonly TokenHandler tokens;
        readonly PriceBook prices;
        /// <summary>
        /// Configuration sets live only in this dictionary, so they are lost when the process ends
        /// and ids restart at CS1001 (counter 1000 incremented once), whereas the real service
        /// keeps saved sets.
        /// </summary>
        readonly ConcurrentDictionary<string, XElement> configSets = new ConcurrentDictionary<string, XElement>();
        readonly ConcurrentDictionary<string, List<string>> shares;
        int counter = 1000;

        public ConfigurationHandler(TokenHandler tokens, PriceBook prices, ConcurrentDictionary<string, List<string>> shares)
        {
            this.tokens = tokens;
            this.prices = prices;
            this.shares = shares;
        }

        public IEnumerable<string> Prefixes { get { return new[] { "/ccw/config/" }; } }

        public void Handle(HttpExchange ex)
        {
            string user = tokens.Authorize(ex);
            if (user == null) return;
            XElement header;
            var body = RequestBody(ex, out header);
            if (body == null) { Fault(ex, "empty request"); return; }
            XNamespace rootNs = body.Name.Namespace;
            string op = ex.Path.Substring("/ccw/config/".Length);
            switch (op)
            {
                case "validateConfiguration":
                    Reply(ex, header, Acknowledge(rootNs, body, null));
                    break;
                case "createConfigurationset":
                case "updateConfigurationset":
                    {
                        var cs = Child(Child(Child(Child(Child(Child(body, "DataArea"), "Configuration"), "ConfigurationHeader"), "UserArea"), "CiscoExtensions"), "CiscoHeader");
                        string id = op.StartsWith("update") ? Find(cs, "ConfigurationSet", "ID") : null;
                        if (op.StartsWith("update") && (id == null || !configSets.ContainsKey(id)))
                        {
                            Fault(ex, "Configuration set " + id + " does not exist");
                            return;
                        }
                        if (id == null) id = "CS" + System.Threading.Interlocked.Increment(ref counter);
                        string name = Find(cs, "ConfigurationSet", "ConfigurationSetName") ?? id;
                        var ack = Acknowledge(rootNs, body, new ConfigSetId { ID = id, Name = name, AccessKey = "AK-" + id });
                        configSets[id] = ack;
                        Reply(ex, header, ack);
                        break;
                    }
                case "getConfigurationset":
                    {
                        string id = body.Descendants().FirstOrDefault(e => e.Name.LocalName == "ConfigurationSet")?.Elements().FirstOrDefault(e => e.Name.LocalName == "ID")?.Value;
                        XElement stored;
                        if (id == null || !configSets.TryGetValue(id, out stored)) { Fault(ex, "Configuration set " + id + " does not exist"); return; }
                        Reply(ex, header, new XElement(stored));
                        break;
                    }
                case "shareConfigurationset":
                    {
                        var confs = Child(body, "DataArea")?.Elements().Where(e => e.Name.LocalName == "Configuration").ToList() ?? new List<XElement>();
                        string id = confs.Select(c => Find(c, "ConfigurationHeader", "UserArea", "CiscoExtensions", "CiscoHeader", "ConfigurationSet", "ID")).FirstOrDefault(v => v != null);
                        if (id == null || !configSets.ContainsKey(id))
                        {
                            Reply(ex, header, ShareAck(rootNs, body, "Error", "Configuration set " + id + " does not exist"));
                            return;
                        }
                        shares[id] = confs.SelectMany(c => Child(c, "ConfigurationHeader").Elements().Where(e => e.Name.LocalName == "Description"))
                            .Select(d => (string)d.Attribute("type") + ":" + d.Value).ToList();
                        Reply(ex, header, ShareAck(rootNs, body, "Success", null));
                        break;
                    }
                case "getUserProfile":
                    Reply(ex, header, UserProfile(rootNs, body, user));
                    break;
                default:
                    Fault(ex, "unknown operation " + op);
                    break;
            }
        }

        class ConfigSetId { public string ID, Name, AccessKey; }

        static string Money(decimal d) { return d.ToString("0.00", CultureInfo.InvariantCulture); }

        XElement Acknowledge(XNamespace rootNs, XElement request, ConfigSetId id)
        {
            var reqArea = Child(request, "DataArea");
            var area = new XElement(B2B + "DataArea", new XElement(O9 + "Acknowledge"));
            foreach (var conf in reqArea?.Elements().Where(e => e.Name.LocalName == "Configuration") ?? Enumerable.Empty<XElement>())
            {
                var c = new XElement(conf);
                if (id != null)
                {
                    var head = Child(c, "ConfigurationHeader");
                    if (head == null) { head = new XElement(B2B + "ConfigurationHeader"); c.AddFirst(head); }
                    Child(head, "UserArea")?.Remove();
                    head.Add(new XElement(O9 + "UserArea", new XElement(B2B + "CiscoExtensions", new XElement(B2B + "CiscoHeader",
                        new XElement(B2B + "ConfigurationSet",
                            new XElement(B2B + "AccessKey", id.AccessKey),
                            new XElement(B2B + "ConfigurationSetName", id.Name),
                            new XElement(B2B + "ID", id.ID))))));
                }
                foreach (var line in c.Elements().Where(e => e.Name.LocalName == "ConfigurationLine"))
                    PriceLine(line);
                area.Add(c);
            }
            return new XElement(rootNs + "AcknowledgeConfiguration", Copy(Child(request, "ApplicationArea")), area);
        }

        static XElement ShareAck(XNamespace rootNs, XElement request, string reason, string message)
        {
            var area = new XElement(B2B + "DataArea", new XElement(O9 + "Acknowledge", new XElement(O9 + "ResponseCriteria",
                new XElement(O9 + "ChangeStatus", new XElement(O9 + "Reason", reason)))));
            if (message != null)
                area.Add(new XElement(B2B + "Configuration", new XElement(B2B + "ConfigurationHeader", new XElement(O9 + "UserArea",
                    new XElement(B2B + "CiscoExtensions", new XElement(B2B + "CiscoHeader", new XElement(B2B + "ConfigurationMessages",
                        new XElement(O9 + "Description", message))))))));
            return new XElement(rootNs + "AcknowledgeConfiguration", Copy(Child(request, "ApplicationArea")), area);
        }

        void PriceLine(XElement line)
        {
            var ci = Child(line, "ConfiguredItem");
            var item = Child(ci, "Item");
            string pn = Find(item, "ItemID", "ID");
            decimal qty;
            if (!decimal.TryParse(Find(ci, "ConfiguredQuantity"), NumberStyles.Number, CultureInfo.InvariantCulture, out qty)) qty = 1;
            var part = prices.Find(pn);
            // The service names each line's source: the request line's number as SourceLineID,
            // beside (before) its parent id.
            var parentId = Child(Child(Child(item, "Specification"), "Property"), "ParentID");
            string lineNumber = Child(line, "LineNumber")?.Value;
            if (parentId != null && lineNumber != null && Child(parentId.Parent, "NameValue") == null)
                parentId.AddBeforeSelf(new XElement(parentId.Name.Namespace + "NameValue", new XAttribute("name", "SourceLineID"), lineNumber));
            Child(line, "UserArea")?.Remove();
            line.Add(new XElement(O9 + "UserArea", new XElement(B2B + "CiscoExtensions", new XElement(B2B + "CiscoLine",
                new XElement(B2B + "ConfigurationReference", new XElement(O9 + "Status", new XElement(O9 + "Code", part != null ? "VALID" : "INVALID")))))));
            if (ci == null) return;
            Child(ci, "PricingInformation")?.Remove();
            Child(ci, "UserArea")?.Remove();
            // Every line carries pricing; an unknown part is priced at zero.
            decimal unit = part != null ? part.ListPrice : 0m;
            var pi = new XElement(B2B + "PricingInformation",
                new XElement(B2B + "ExtendedAmount", new XAttribute("currencyID", "USD"), Money(unit * qty)),
                new XElement(B2B + "Price", new XElement(B2B + "Amount", new XAttribute("currencyID", "USD"), Money(unit))));
            var after = Child(ci, "ProductLeadTime") ?? Child(ci, "ConfiguredQuantity") ?? item;
            if (after != null) after.AddAfterSelf(pi); else ci.AddFirst(pi);
            if (part != null)
            {
                if (item != null && Child(item, "Description") == null)
                {
                    var desc = new XElement(O9 + "Description", part.Description);
                    var itemId = Child(item, "ItemID");
                    if (itemId != null) itemId.AddAfterSelf(desc); else item.AddFirst(desc);
                }
            }
            else
            {
                ci.Add(new XElement(O9 + "UserArea", new XElement(B2B + "CiscoExtensions", new XElement(B2B + "CiscoLine",
                    new XElement(B2B + "ConfigurationMessages",
                        new XElement(O9 + "CiscoType4OAGI", "ERROR"),
                        new XElement(O9 + "Description", string.Format("{0} is not a valid product number.", pn)),
                        new XElement(O9 + "Reason", "INVALIDPARTNUMBER"))))));
            }
        }

        static XElement UserProfile(XNamespace rootNs, XElement request, string user)
        {
            Func<string, string, XElement> d = (type, value) => new XElement(O9 + "Description", new XAttribute("type", type), value);
            Func<string, string, string, string, XElement> pl = (id, shortName, name, currency) =>
                new XElement(O9 + "PricingInformation", new XElement(B2B + "PriceList",
                    new XElement(B2B + "Description", new XAttribute("type", "CurrencyCode"), currency),
                    new XElement(B2B + "Description", new XAttribute("type", "Name"), name),
                    new XElement(B2B + "Description", name),
                    new XElement(B2B + "ID", id),
                    new XElement(B2B + "ShortName", shortName)));
            // Apart from the CCO ID, this profile is fixed: the first name repeats the user, and
            // every user gets the same last name, access level, San Jose bill-to site and the
            // price lists 1109 and 1110, unlike the real service, which returns each user's own
            // profile.
            var cpm = new XElement(B2B + "CustomerPartyMaster",
                d("CCOID", user), d("FirstName", user), d("LastName", "Partner"), d("AccessLevel", "Full"),
                new XElement(O9 + "Location", new XAttribute("type", "DefaultBillToSite"),
                    new XElement(O9 + "ID", "BT-" + user),
                    new XElement(O9 + "Address", new XElement(O9 + "CityName", "San Jose"), new XElement(O9 + "CountryCode", "US"))),
                pl("1109", "GLUS", "Global Price List US", "USD"),
                pl("1110", "GLEMEA", "Global Price List EMEA", "EUR"),
                new XElement(O9 + "PricingInformation", new XElement(B2B + "PriceList", new XAttribute("type", "DefaultPriceList"), new XElement(B2B + "ID", "1109"))));
            return new XElement(rootNs + "ShowCustomerPartyMaster", Copy(Child(request, "ApplicationArea")),
                new XElement(B2B + "DataArea", new XElement(O9 + "Show"), cpm));
        }
    }
}
