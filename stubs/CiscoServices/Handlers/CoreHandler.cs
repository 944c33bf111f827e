// Stand-in for Cisco's CORE configuration engine: the online service under /core/ and the engine
// that ciscoconfigurator.jar runs on the user's machine under /cisco/ (plain HTTP, see Program.cs).
// The online service takes only requests carrying a token the sign-in issued; the local engine any.
// Answers the major-line search: GET <base>/search/majorline?name=PART[&price=PLID]. A part in the
// price book comes back as one major line (model, item type, price); an unknown part as an empty
// search result. GET / answers with a status line, as the engine's start page does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Xml.Linq;

namespace CiscoServices
{
    public class CoreHandler : IServiceHandler
    {
        readonly TokenHandler tokens;
        readonly PriceBook prices;

        public CoreHandler(TokenHandler tokens, PriceBook prices)
        {
            this.tokens = tokens;
            this.prices = prices;
        }

        public IEnumerable<string> Prefixes { get { return new[] { "/core/", "/cisco/", "/" }; } }

        public void Handle(HttpExchange ex)
        {
            if (ex.Path == "/")
            {
                ex.Reply(200, "text/plain", "CORE configuration engine");
                return;
            }
            int slash = ex.Path.IndexOf('/', 1);
            string op = slash < 0 ? "" : ex.Path.Substring(slash);
            if (!(ex.Path.StartsWith("/core/") || ex.Path.StartsWith("/cisco/")))
            {
                ex.Reply(404, "text/plain", "No service at " + ex.Path);
                return;
            }
            if (ex.Path.StartsWith("/core/") && tokens.Authorize(ex) == null) return;
            if (op.StartsWith("/search/majorline"))
            {
                int q = op.IndexOf('?');
                var query = HttpUtility.ParseQueryString(q < 0 ? "" : op.Substring(q + 1));
                ex.Reply(200, "application/xml", MajorLineSearch(query["name"]).ToString(SaveOptions.DisableFormatting));
                return;
            }
            ex.Reply(404, "text/plain", "unknown CORE operation " + op);
        }

        XElement MajorLineSearch(string partNumber)
        {
            var result = new XElement("majorlinessearchresponse");
            var part = prices.Find(partNumber);
            if (part == null) return result;
            bool spare = part.Kind != "ATO";
            result.Add(new XElement("majorline",
                new XElement("name", part.PartNumber),
                new XElement("description", part.Description),
                new XElement("productmodel", spare ? "" : Model(part.PartNumber)),
                new XElement("itemtype", spare ? "SPARE" : "ATO"),
                new XElement("bundle", "false"),
                new XElement("configurable", spare ? "false" : "true"),
                new XElement("price", part.ListPrice.ToString("0.00", CultureInfo.InvariantCulture)),
                new XElement("path", part.PartNumber)));
            return result;
        }

        /// <summary>The product family: the part number up to its first '-' or '/'.</summary>
        static string Model(string partNumber)
        {
            int i = partNumber.IndexOfAny(new[] { '-', '/' });
            return i > 0 ? partNumber.Substring(0, i) : partNumber;
        }
    }
}
