// Stand-in for the CCW service-contract services (B2B NGC, OAGIS 9): getServiceLevelDetails (the
// service levels a user may choose, with their program and preferences) and findServiceSkuDetails
// (the service SKU for each hardware line of a configuration, at the level the preferences name).
// The levels are the table below. A level's SKU for a part is CON-<level>-<code>, the code being
// the part number's letters and digits up to eight; it is offered when the price book holds that
// SKU as a SERVICE part, whose list price is the price of a year. A hardware line the price book
// does not know, or without a SKU at the chosen level, gets an ERROR message instead.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using static CiscoServices.Soap;

namespace CiscoServices
{
    public class ServicesHandler : IServiceHandler
    {
        public class Level
        {
            public string Name, Program, ProgramDescription, AdvHardwareReplacement, OnsiteFieldEngineer, SoftwareUpdate, Description;
            public int MinMonths, MaxMonths;
        }

        public static readonly Level[] Levels =
        {
            new Level { Name = "SNT", Program = "SNTC", ProgramDescription = "Smart Net Total Care", AdvHardwareReplacement = "8x5xNBD", OnsiteFieldEngineer = "No", SoftwareUpdate = "Yes", Description = "SNTC-8X5XNBD", MinMonths = 12, MaxMonths = 60 },
            new Level { Name = "SNTP", Program = "SNTC", ProgramDescription = "Smart Net Total Care", AdvHardwareReplacement = "24x7x4", OnsiteFieldEngineer = "No", SoftwareUpdate = "Yes", Description = "SNTC-24X7X4", MinMonths = 12, MaxMonths = 60 },
            new Level { Name = "OSP", Program = "SNTC", ProgramDescription = "Smart Net Total Care", AdvHardwareReplacement = "24x7x4", OnsiteFieldEngineer = "Yes", SoftwareUpdate = "Yes", Description = "SNTC-24X7X4OS", MinMonths = 12, MaxMonths = 60 },
            new Level { Name = "PSRT", Program = "PSS", ProgramDescription = "Partner Support Service", AdvHardwareReplacement = "8x5xNBD", OnsiteFieldEngineer = "No", SoftwareUpdate = "Yes", Description = "PSS-8X5XNBD", MinMonths = 12, MaxMonths = 36 },
        };

        readonly TokenHandler tokens;
        readonly PriceBook prices;

        public ServicesHandler(TokenHandler tokens, PriceBook prices)
        {
            this.tokens = tokens;
            this.prices = prices;
        }

        public IEnumerable<string> Prefixes { get { return new[] { "/ccw/config/getServiceLevelDetails", "/ccw/config/findServiceSkuDetails" }; } }

        public void Handle(HttpExchange ex)
        {
            if (tokens.Authorize(ex) == null) return;
            XElement header;
            var body = RequestBody(ex, out header);
            if (body == null) { Fault(ex, "empty request"); return; }
            if (ex.Path.StartsWith("/ccw/config/getServiceLevelDetails"))
                Reply(ex, header, new XElement(body.Name.Namespace + "ShowConfiguration", Copy(Child(body, "ApplicationArea")),
                    new XElement(B2B + "DataArea", new XElement(O9 + "Show"),
                        new XElement(B2B + "Configuration", Levels.Select(LevelLine)))));
            else
                Reply(ex, header, new XElement(body.Name.Namespace + "AcknowledgeConfiguration", Copy(Child(body, "ApplicationArea")),
                    new XElement(B2B + "DataArea", new XElement(O9 + "Acknowledge"),
                        new XElement(B2B + "Configuration", FindServices(body)))));
        }

        static XElement Description(XNamespace ns, string type, object value)
        {
            return new XElement(ns + "Description", new XAttribute("type", type), value);
        }

        static XElement LevelLine(Level l)
        {
            return new XElement(B2B + "ConfigurationLine", new XElement(B2B + "ConfiguredItem",
                new XElement(O9 + "Item",
                    Description(O9, "ServiceLevelName", l.Name),
                    Description(O9, "ServiceLevelDescription", l.Description),
                    Description(O9, "FlexMinDuration", l.MinMonths),
                    Description(O9, "FlexMaxDuration", l.MaxMonths),
                    Description(O9, "ServiceProductFamily", l.ProgramDescription),
                    Description(O9, "UserSpecifiedStartDate", "N")),
                new XElement(B2B + "AttachedServices", new XElement(B2B + "AttachedService", new XAttribute("preference", "NGC"),
                    Description(B2B, "ServiceProgramName", l.Program),
                    Description(B2B, "AdvHardwareReplacement", l.AdvHardwareReplacement),
                    Description(B2B, "OnsiteFieldEngineer", l.OnsiteFieldEngineer),
                    Description(B2B, "SoftwareUpdate", l.SoftwareUpdate)))));
        }

        /// <summary>The levels the preferences allow ("..." or nothing allows any), in table order.</summary>
        static IEnumerable<Level> Allowed(XElement attachedService)
        {
            Func<string, string> pref = type =>
            {
                var v = attachedService?.Elements().FirstOrDefault(d => d.Name.LocalName == "Description" && (string)d.Attribute("type") == type)?.Value;
                return string.IsNullOrEmpty(v) || v == "..." ? null : v;
            };
            string program = pref("ServiceProgramName"), ahr = pref("AdvHardwareReplacement"),
                onsite = pref("OnsiteFieldEngineer"), software = pref("SoftwareUpdate");
            Func<string, string, bool> fits = (want, has) => want == null || string.Equals(want, has, StringComparison.OrdinalIgnoreCase);
            return Levels.Where(l => fits(program, l.Program) && fits(ahr, l.AdvHardwareReplacement)
                && fits(onsite, l.OnsiteFieldEngineer) && fits(software, l.SoftwareUpdate));
        }

        IEnumerable<XElement> FindServices(XElement request)
        {
            var conf = Child(Child(request, "DataArea"), "Configuration");
            foreach (var line in conf?.Elements().Where(e => e.Name.LocalName == "ConfigurationLine") ?? Enumerable.Empty<XElement>())
            {
                var ci = Child(line, "ConfiguredItem");
                var item = Child(ci, "Item");
                string pn = Find(item, "ItemID", "ID");
                string lineNumber = Child(line, "LineNumber")?.Value;
                var part = prices.Find(pn);
                if (part == null)
                {
                    yield return ErrorLine(pn, string.Format("{0} is not a valid product number.", pn));
                    continue;
                }
                if (part.Kind != "ATO") continue;
                int months = Months(ci);
                var sku = Allowed(Child(Child(ci, "AttachedServices"), "AttachedService"))
                    .Select(l => new { Level = l, Part = prices.Find("CON-" + l.Name + "-" + Code(part.PartNumber)) })
                    .FirstOrDefault(s => s.Part != null && s.Part.Kind == "SERVICE");
                if (sku == null)
                {
                    yield return ErrorLine(pn, string.Format("No service contract of the chosen level covers {0}.", pn));
                    continue;
                }
                if (months <= 0) months = sku.Level.MinMonths;
                months = Math.Max(sku.Level.MinMonths, Math.Min(sku.Level.MaxMonths, months));
                decimal price = Math.Round(sku.Part.ListPrice * months / 12m, 2);
                yield return new XElement(B2B + "ConfigurationLine", new XElement(B2B + "ConfiguredItem",
                    new XElement(O9 + "Item",
                        new XElement(O9 + "ItemID", new XElement(O9 + "ID", new XAttribute("schemeName", "CiscoServiceProductNumber"), sku.Part.PartNumber)),
                        Description(O9, "CiscoServiceLevel", sku.Level.Name),
                        Description(O9, "ServiceProgramDescription", sku.Level.ProgramDescription),
                        Description(O9, "MinDuration", sku.Level.MinMonths),
                        Description(O9, "MaxDuration", sku.Level.MaxMonths),
                        Description(O9, "Brand", "Cisco")),
                    new XElement(B2B + "PricingInformation", new XElement(B2B + "Price",
                        new XElement(B2B + "Amount", new XAttribute("currencyID", "USD"), price.ToString("0.00", CultureInfo.InvariantCulture)),
                        new XElement(B2B + "Description", "DurationListPrice"))),
                    new XElement(B2B + "AttachedServices",
                        new XElement(B2B + "AttachedService", new XAttribute("preference", "NGC"),
                            Description(B2B, "ServiceLevelDescription", sku.Part.Description),
                            new XElement(B2B + "Specification", new XElement(O9 + "Property",
                                new XElement(O9 + "ID", new XAttribute("schemeName", "RefLineID"), lineNumber)))),
                        new XElement(B2B + "Effectivity", new XElement(O9 + "EffectiveTimePeriod",
                            new XElement(O9 + "Duration", string.Format(CultureInfo.InvariantCulture, "P0Y{0}M0DT0H0M", months)))))));
            }
        }

        static XElement ErrorLine(string partNumber, string message)
        {
            return new XElement(B2B + "ConfigurationLine", new XElement(B2B + "ConfiguredItem",
                new XElement(O9 + "Item", new XElement(O9 + "ItemID", new XElement(O9 + "ID", new XAttribute("schemeName", "PartNumber"), partNumber))),
                new XElement(O9 + "UserArea", new XElement(B2B + "CiscoExtensions", new XElement(B2B + "CiscoLine",
                    new XElement(B2B + "ConfigurationMessages",
                        new XElement(O9 + "CiscoType4OAGI", "ERROR"),
                        new XElement(O9 + "Description", message)))))));
        }

        /// <summary>The months the line asks for: its property's duration (PnYnM...), 0 when none.</summary>
        static int Months(XElement configuredItem)
        {
            var duration = configuredItem?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Duration")?.Value;
            var m = duration == null ? Match.Empty : Regex.Match(duration, @"^P(\d+)Y(\d+)M");
            return m.Success ? int.Parse(m.Groups[1].Value) * 12 + int.Parse(m.Groups[2].Value) : 0;
        }

        /// <summary>The part number's letters and digits, at most eight: C9300-24T gives C930024T.</summary>
        public static string Code(string partNumber)
        {
            string code = new string(partNumber.Where(char.IsLetterOrDigit).ToArray());
            return code.Length > 8 ? code.Substring(0, 8) : code;
        }
    }
}
