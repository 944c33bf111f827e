// Stand-in for Cisco's configuration validation service (VCS, "IP to CP"), SOAP 1.1 at /ccw/iptocp,
// signed in with HTTP Basic (the system user). ValidateConfigs takes a ConfigRequest
// (urn:cisco:icw:config:service) and answers a ConfigResponse holding the same lines: each major,
// minor and service line is looked up in the price book; a known part gets its list price (unit
// and extended) and description and, on a major line, status VALID; an unknown part gets status
// INVALID and a CONFIGERROR message saying it is not a valid product number.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using static CiscoServices.Soap;

namespace CiscoServices
{
    public class VcsHandler : IServiceHandler
    {
        static readonly XNamespace Svc = "urn:cisco:icw:config:service";

        // Element order of the lines (LineType, then ProductInfoOutType, then the line's own kind).
        static readonly string[] LineOrder = { "lineId", "itemName", "itemType", "quantity", "unitListPrice", "extendedListPrice", "description", "mandatoryService", "bundleDiscount", "discountAmount", "orignalUnitListPrice", "uiLineNumber", "leadTime", "TnBFlag", "vipProgram", "vipRebateIndicator", "serviceMapId", "alreadyCovered" };
        static readonly string[] ProductOrder = LineOrder.Concat(new[] { "serviceable", "NPHFlag", "NPHDate", "plhFlag", "deliveryOption", "uiHide", "distiOnly", "allowedDifferentialDuration", "additionalItemInfo", "uiElements", "sourceLineId", "message", "validationMessages" }).ToArray();
        static readonly string[] MajorOrder = ProductOrder.Concat(new[] { "validateOption", "flexibleSvcValidation", "processControl", "transactionCode", "configName", "bundleFlag", "displayConfig", "configPath", "selectionFlag", "status", "installSite", "partnerInfo", "flexServiceDuration", "flexSubscriptionDuration", "configValidationTimeStamp", "productAttributes", "serviceLine", "servicePreference", "minorLine", "majorLine" }).ToArray();
        static readonly string[] MinorOrder = ProductOrder.Concat(new[] { "configName", "configPath", "itemPath", "selectionFlag", "redundancy", "default", "optionName", "productAttributes", "serviceLine" }).ToArray();
        static readonly string[] ServiceOrder = LineOrder.Concat(new[] { "serviceLevelName", "durationListPrice", "servicePeriod", "lessThanMinDur", "hierarchy", "userSelected", "taxMandatoryAttach", "defaultDuration", "durationList", "installSite", "uiElements", "sourceLineId", "message", "serviceLine" }).ToArray();

        readonly PriceBook prices;

        public VcsHandler(PriceBook prices)
        {
            this.prices = prices;
        }

        public IEnumerable<string> Prefixes { get { return new[] { "/ccw/iptocp" }; } }

        public void Handle(HttpExchange ex)
        {
            string auth = ex.Header("Authorization");
            if (auth == null || !auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                ex.ResponseHeaders["WWW-Authenticate"] = "Basic realm=\"vcs\"";
                ex.Reply(401, "text/plain", "sign-in required");
                return;
            }
            XElement header;
            var body = RequestBody(ex, out header);
            // The message part is named ConfigRequest; its content is in the service's namespace.
            // The answer's part takes the request part's namespace.
            if (body == null || body.Name.LocalName != "ConfigRequest") { Fault(ex, "unknown operation " + body?.Name.LocalName); return; }
            var response = new XElement(body.Name.Namespace + "ConfigResponse", new XElement(Svc + "requestId", (string)body.Element(Svc + "requestId")));
            foreach (var major in body.Elements(Svc + "majorLine"))
            {
                var line = new XElement(major);
                Validate(line, MajorOrder);
                response.Add(line);
            }
            Reply(ex, null, response);
        }

        void Validate(XElement line, string[] order)
        {
            var part = prices.Find((string)line.Element(Svc + "itemName"));
            decimal qty;
            if (!decimal.TryParse((string)line.Element(Svc + "quantity"), NumberStyles.Number, CultureInfo.InvariantCulture, out qty)) qty = 1;
            decimal unit = part != null ? part.ListPrice : 0m;
            Set(line, order, "unitListPrice", Money(unit));
            Set(line, order, "extendedListPrice", Money(unit * qty));
            if (part != null) Set(line, order, "description", part.Description);
            if (order == ServiceOrder) Set(line, order, "durationListPrice", Money(unit * qty));
            if (order == MajorOrder) Set(line, order, "status", part != null ? "VALID" : "INVALID");
            if (part == null)
                Insert(line, order, new XElement(Svc + "message",
                    new XElement(Svc + "code", "CS001"),
                    new XElement(Svc + "description", (string)line.Element(Svc + "itemName") + " is not a valid product number."),
                    new XElement(Svc + "severity", "CONFIGERROR"),
                    new XElement(Svc + "cause", "CONFIGERROR")));
            foreach (var child in line.Elements().ToList())
            {
                if (child.Name == Svc + "majorLine") Validate(child, MajorOrder);
                else if (child.Name == Svc + "minorLine") Validate(child, MinorOrder);
                else if (child.Name == Svc + "serviceLine") Validate(child, ServiceOrder);
            }
        }

        static string Money(decimal d) { return d.ToString("0.00", CultureInfo.InvariantCulture); }

        static void Set(XElement line, string[] order, string name, string value)
        {
            var e = line.Element(Svc + name);
            if (e != null) e.Value = value;
            else Insert(line, order, new XElement(Svc + name, value));
        }

        /// <summary>Puts the element where the line's schema orders it: before the first later one.</summary>
        static void Insert(XElement line, string[] order, XElement e)
        {
            int at = Array.IndexOf(order, e.Name.LocalName);
            var next = line.Elements().FirstOrDefault(c => c.Name.Namespace == Svc && Array.IndexOf(order, c.Name.LocalName) > at);
            if (next != null) next.AddBeforeSelf(e); else line.Add(e);
        }
    }
}
