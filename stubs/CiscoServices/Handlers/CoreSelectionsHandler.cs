// Stand-in for CORE's selections service (POST <base>/selections under /core/ and /cisco/): takes a
// <selections> request (header with product model and price list; one select per chosen path and
// quantity) and answers the <selectionresponse> option tree computed from it. The root is the
// first select (its path is the part, or "MODEL:PRODUCTNAME|PART"); it must be an ATO part of the
// price book, else the answer is empty. Every OPTION part of the price book is offered in one
// class ROOT.OPT (category ROOT.OPT.CAT); a select of ROOT.OPT.CAT.PART picks that option with its
// quantity. The stand-in's one rule: an option may be chosen at most MaxPerUnit times per root unit;
// a larger quantity gets an ERROR message on its line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace CiscoServices
{
    public class CoreSelectionsHandler : IServiceHandler
    {
        public const int MaxPerUnit = 2;

        readonly TokenHandler tokens;
        readonly PriceBook prices;

        public CoreSelectionsHandler(TokenHandler tokens, PriceBook prices)
        {
            this.tokens = tokens;
            this.prices = prices;
        }

        public IEnumerable<string> Prefixes { get { return new[] { "/core/selections", "/cisco/selections" }; } }

        public void Handle(HttpExchange ex)
        {
            if (ex.Path.StartsWith("/core/") && tokens.Authorize(ex) == null) return;
            XElement request;
            try { request = XElement.Parse(ex.BodyText); }
            catch (Exception e) { ex.Reply(400, "text/plain", e.Message); return; }
            ex.Reply(200, "application/xml", Answer(request).ToString(SaveOptions.DisableFormatting));
        }

        XElement Answer(XElement request)
        {
            var result = new XElement("selectionresponse");
            var selects = request.Elements("select").ToList();
            if (selects.Count == 0) return result;
            string rootPath = (string)selects[0].Element("path") ?? "";
            string rootName = rootPath.Contains("|") ? rootPath.Substring(rootPath.LastIndexOf('|') + 1) : rootPath;
            var root = prices.Find(rootName);
            if (root == null || root.Kind != "ATO") return result;
            int rootQty = Quantity(selects[0]);

            var chosen = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            string prefix = root.PartNumber + ".OPT.CAT.";
            foreach (var s in selects.Skip(1))
            {
                string path = (string)s.Element("path") ?? "";
                if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    chosen[path.Substring(prefix.Length)] = Quantity(s);
            }

            var options = prices.All.Where(p => p.Kind == "OPTION").ToList();
            var category = new XElement("category",
                new XElement("name", "OPT"),
                new XElement("description", "Options"),
                new XElement("path", root.PartNumber + ".OPT.CAT"));
            var majorline = new XElement("majorline",
                new XElement("name", root.PartNumber),
                new XElement("description", root.Description),
                new XElement("path", root.PartNumber),
                new XElement("userQuantity", rootQty),
                new XElement("systemQuantity", 0),
                new XElement("price", Money(root.ListPrice)),
                new XElement("class", new XAttribute("type", "MULTIPLE"),
                    new XElement("name", root.PartNumber + "-OPT"),
                    new XElement("description", "Options"),
                    new XElement("path", root.PartNumber + ".OPT"),
                    category));
            foreach (var option in options)
            {
                int qty;
                chosen.TryGetValue(option.PartNumber, out qty);
                category.Add(Item(root, option, qty, rootQty));
                if (qty > 0)
                    majorline.Add(new XElement("instance",
                        new XElement("path", root.PartNumber + ".OPT"),
                        new XElement("category", Item(root, option, qty, rootQty))));
            }
            result.Add(majorline);
            return result;
        }

        static XElement Item(PriceBook.Part root, PriceBook.Part option, int qty, int rootQty)
        {
            var item = new XElement("item",
                new XElement("name", option.PartNumber),
                new XElement("description", option.Description),
                new XElement("path", root.PartNumber + ".OPT.CAT." + option.PartNumber),
                new XElement("price", Money(option.ListPrice)),
                new XElement("userQuantity", qty),
                new XElement("systemQuantity", 0),
                new XElement("selected", qty > 0 ? "true" : "false"));
            int max = MaxPerUnit * Math.Max(rootQty, 1);
            if (qty > max)
                item.Add(new XElement("message", new XAttribute("type", "ERROR"),
                    new XElement("text", string.Format(CultureInfo.InvariantCulture,
                        "Quantity {0} of {1} exceeds the maximum of {2} for {3}.", qty, option.PartNumber, max, root.PartNumber))));
            return item;
        }

        static int Quantity(XElement select)
        {
            int q;
            return int.TryParse((string)select.Element("quantity"), out q) ? q : 1;
        }

        static string Money(decimal d) { return d.ToString("0.00", CultureInfo.InvariantCulture); }
    }
}
