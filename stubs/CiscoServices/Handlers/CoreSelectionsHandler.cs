// Stand-in for CORE's selections service (POST <base>/selections under /core/ and /cisco/): takes a
// <selections> request (header with product model and price list; one select per chosen path and
// quantity) and answers the <selectionresponse> option tree computed from it. The root is the
// first select (its path is the part, or "MODEL:PRODUCTNAME|PART"); it must be an ATO part of the
// price book, else the answer is empty; it is serviceable (service contracts attach to it). Every OPTION part of the price book is offered in one
// class ROOT.OPT of type SINGLE (one instance per chosen option, holding its quantity), as CORE
// offers an instance class: its category lists each option once as a template, unselected, at
// ROOT.OPT:-1:CAT.PART; each chosen option is an <instance> of the class holding the selected item
// at ROOT.OPT:N:CAT.PART, so a chosen option is in the answer once. A select of ROOT.OPT:N:CAT.PART sets
// instance N; one of ROOT.OPT:-1:CAT.PART makes a new instance, marked
// new="true". The stand-in's one rule: an option may be chosen at most MaxPerUnit times per root
// unit; a larger quantity gets an ERROR message on its last instance.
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

            // instance index -> (option, quantity)
            var instances = new SortedDictionary<int, KeyValuePair<string, int>>();
            var added = new HashSet<int>();
            string classPath = root.PartNumber + ".OPT";
            foreach (var s in selects.Skip(1))
            {
                string path = (string)s.Element("path") ?? "";
                int index;
                string part = OptionOf(classPath, path, out index);
                if (part == null) continue;
                if (index < 0)
                {
                    index = 0;
                    while (instances.ContainsKey(index)) index++;
                    added.Add(index);
                }
                instances[index] = new KeyValuePair<string, int>(part, Quantity(s));
            }

            var options = prices.All.Where(p => p.Kind == "OPTION").ToList();
            var category = new XElement("category",
                new XElement("name", "OPT"),
                new XElement("description", "Options"),
                new XElement("path", classPath + ":-1:CAT"));
            var majorline = new XElement("majorline",
                new XElement("name", root.PartNumber),
                new XElement("description", root.Description),
                new XElement("path", root.PartNumber),
                new XElement("userQuantity", rootQty),
                new XElement("systemQuantity", 0),
                new XElement("price", Money(root.ListPrice)),
                new XElement("serviceable", "true"),
                new XElement("class", new XAttribute("type", "SINGLE"),
                    new XElement("name", root.PartNumber + "-OPT"),
                    new XElement("description", "Options"),
                    new XElement("path", classPath),
                    category));
            foreach (var option in options)
                category.Add(Item(classPath + ":-1:CAT.", option, 0, false));
            foreach (var option in options)
            {
                var chosen = instances.Where(i => string.Equals(i.Value.Key, option.PartNumber, StringComparison.OrdinalIgnoreCase) && i.Value.Value > 0).ToList();
                int total = chosen.Sum(i => i.Value.Value);
                int max = MaxPerUnit * Math.Max(rootQty, 1);
                foreach (var i in chosen)
                {
                    var item = Item(classPath + ":" + i.Key + ":CAT.", option, i.Value.Value, true);
                    if (total > max && i.Key == chosen.Last().Key)
                        item.Add(new XElement("message", new XAttribute("type", "ERROR"),
                            new XElement("text", string.Format(CultureInfo.InvariantCulture,
                                "Quantity {0} of {1} exceeds the maximum of {2} for {3}.", total, option.PartNumber, max, root.PartNumber))));
                    var instance = new XElement("instance",
                        new XElement("path", classPath),
                        new XElement("category",
                            new XElement("name", "OPT"),
                            new XElement("path", classPath + ":" + i.Key + ":CAT"),
                            item));
                    if (added.Contains(i.Key)) instance.Add(new XAttribute("new", "true"));
                    majorline.Add(instance);
                }
            }
            result.Add(majorline);
            return result;
        }

        static XElement Item(string categoryPath, PriceBook.Part option, int qty, bool selected)
        {
            return new XElement("item",
                new XElement("name", option.PartNumber),
                new XElement("description", option.Description),
                new XElement("path", categoryPath + option.PartNumber),
                new XElement("price", Money(option.ListPrice)),
                new XElement("userQuantity", qty),
                new XElement("systemQuantity", 0),
                new XElement("selected", selected ? "true" : "false"));
        }

        /// <summary>
        /// The option a select of the class chooses, with its instance index: N for CLASS:N:CAT.PART,
        /// -1 (a new instance) for CLASS:-1:CAT.PART; null for another path.
        /// </summary>
        static string OptionOf(string classPath, string path, out int index)
        {
            index = -1;
            if (!path.StartsWith(classPath, StringComparison.OrdinalIgnoreCase)) return null;
            string rest = path.Substring(classPath.Length);
            var m = System.Text.RegularExpressions.Regex.Match(rest, @"^:(-?\d+):CAT\.(.+)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            index = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            return m.Groups[2].Value;
        }

        static int Quantity(XElement select)
        {
            int q;
            return int.TryParse((string)select.Element("quantity"), out q) ? q : 1;
        }

        static string Money(decimal d) { return d.ToString("0.00", CultureInfo.InvariantCulture); }
    }
}
