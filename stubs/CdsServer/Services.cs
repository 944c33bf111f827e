// Stand-in for the operations of Cisco's CDS web services (SOAP 1.1, document/literal, wrapped, namespace urn:suta):
// the transport service that takes an inventory upload; the transaction, EoX, field-notice and PSIRT services
// (answers worked out from the uploaded devices and the catalogue), and the EoX REST query by product ID (HTTP GET
// .../EOXByProductID/<page>/<ids>, JSON); party registration and customer search;
// the service-status, IPv6 and Medianet assessment services; and the NetAuth brand-protection check (HTTP GET).
// An operation is found by the name of the request's body element, whatever the service path. The parts the
// service agent's contracts declare with the empty namespace ("return" of the status and IPv6 services) are
// written in urn:suta, as Mono's WCF client reads them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace CdsServer
{
    public class Services
    {
        static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Suta = "urn:suta";
        static readonly XNamespace Trn = "http://valueobject.transaction2_0.suta.sts.cisco.com";
        static readonly XNamespace Eox = "http://valueobject.eoxreport2_0.suta.sts.cisco.com";
        static readonly XNamespace Fn = "http://valueobject.fn2_0.suta.sts.cisco.com";
        static readonly XNamespace Psirt = "http://valueobject.psirt2_0.suta.sts.cisco.com";

        readonly Catalog catalog;
        readonly string docsUrl;
        public readonly Inventory Inventory = new Inventory();

        public Services(Catalog catalog, string baseUrl)
        {
            this.catalog = catalog;
            docsUrl = baseUrl + "cds/docs/";
        }

        public Response Handle(Request req)
        {
            if (req.Method == "GET" && req.Path.Contains("/isUserAuthorizedByNetAuth"))
                return new Response(200, "text/plain", Inventory.RegisteredBy(req.Query("registrationId"), req.Query("userId")) && req.Query("userId") == req.User ? "TRUE" : "FALSE");
            int eox = req.Path.IndexOf("/EOXByProductID/", StringComparison.Ordinal);
            if (req.Method == "GET" && eox >= 0)
                return new Response(200, "application/json", EoxRecords(Uri.UnescapeDataString(req.Path.Substring(eox).Split('/').Last()).Split(',')));
            if (req.Method != "POST") return new Response(404, "text/plain", "No service at " + req.Path);
            XElement op;
            try { op = XDocument.Parse(req.BodyText).Root.Element(Env + "Body").Elements().First(); }
            catch (Exception) { return Fault("Not a SOAP request"); }
            try
            {
                XElement answer = Operation(req.User, op);
                if (answer == null) return Fault("Unknown operation " + op.Name.LocalName);
                return new Response(200, "text/xml; charset=utf-8", new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Env.NamespaceName),
                    new XElement(Env + "Body", answer)).ToString(SaveOptions.DisableFormatting));
            }
            catch (SoapFault f) { return Fault(f.Message); }
        }

        /// <summary>The EoX REST answer (EOXByProductID/page/ids): the bulletins of the listed products that have one.</summary>
        string EoxRecords(string[] ids)
        {
            Func<DateTime?, object> date = d => new Dictionary<string, object> { { "value", d == null ? "" : d.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) } };
            var records = ids.Select(id => catalog.Product(id.Trim())).Where(p => p != null && p.EoxId != null).Select(p => new Dictionary<string, object> {
                { "EOLProductID", p.Id }, { "ProductIDDescription", p.Family }, { "EndOfSaleDate", date(p.EndOfSale) },
                { "LastDateOfSupport", date(p.EndOfSupport) }, { "EOXMigrationDetails", new Dictionary<string, object> { { "MigrationProductId", p.MigrationPid ?? "" } } } });
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(new Dictionary<string, object> { { "EOXRecord", records.ToArray() } });
        }

        static Response Fault(string message)
        {
            return new Response(500, "text/xml; charset=utf-8", new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Env.NamespaceName),
                new XElement(Env + "Body", new XElement(Env + "Fault", new XElement("faultcode", "soapenv:Server"), new XElement("faultstring", message)))).ToString(SaveOptions.DisableFormatting));
        }

        XElement Operation(string user, XElement op)
        {
            string name = op.Name.LocalName;
            Func<string, string> arg = n => op.Descendants().Where(e => e.Name.LocalName == n).Select(e => e.Value).FirstOrDefault();
            Func<string, string[]> args = n => op.Descendants().Where(e => e.Name.LocalName == n).Select(e => e.Value).ToArray();
            switch (name)
            {
                case "transport":
                {
                    string id = op.Document.Root.Descendants().Where(e => e.Name.LocalName == "transactionId").Select(e => e.Value).FirstOrDefault();
                    XElement inventory = op.Elements().FirstOrDefault();
                    if (inventory == null) throw new SoapFault("The upload holds no inventory");
                    int count = Inventory.Upload(Inventory.Get(user, id), inventory);
                    return new XElement("transportResponse", new XElement("status", "SUCCESS"), new XElement("deviceCount", count));
                }
                case "createNewTransaction":
                {
                    Transaction t = Inventory.Create(user, arg("registrationId"), arg("transactionName"), arg("serviceType"), arg("ktnReportRequested") == "Y");
                    return Wrap(name, new XElement(Suta + "createNewTransactionReturn", t.Id));
                }
                case "uploadComplete":
                    Inventory.StartProcessing(Inventory.Get(user, arg("transactionId")));
                    return Wrap(name, new XElement(Suta + "uploadCompleteReturn", "COMPLETE"));
                case "reProfileTransaction":
                {
                    Transaction t = Inventory.Get(user, arg("transactionId"));
                    Inventory.StartProcessing(t);
                    return Wrap(name, new XElement(Suta + "reProfileTransactionReturn", t.State));
                }
                case "abortTransaction":
                {
                    Transaction t = Inventory.Get(user, arg("transactionId"));
                    lock (t) t.State = "Aborted";
                    return Wrap(name, new XElement(Suta + "abortTransactionReturn", "SUCCESS"));
                }
                case "purgeTransactionData":
                    Inventory.Get(user, arg("transactionId"));
                    Inventory.Remove(arg("transactionId"));
                    return Wrap(name, new XElement(Suta + "purgeTransactionDataReturn", "SUCCESS"));
                case "getTransactionStatus":
                {
                    Transaction t = Inventory.Get(user, arg("transactionId"));
                    return Wrap(name, new XElement(Suta + "getTransactionStatusReturn",
                        new XElement(Trn + "transactionId", t.Id), new XElement(Trn + "transactionStatus", t.State)));
                }
                case "getTransactionData":
                    return Wrap(name, Profiled(user, arg("transactionId"), args("partyReferenceIds")).Select(p => TransactionData(p.Item1, p.Item2)));
                case "getHardwareEoX":
                    return Wrap(name, Profiled(user, arg("transactionId"), args("partyReferenceId")).Select(p => new XElement(Suta + "getHardwareEoXReturn",
                        new XElement(Eox + "deviceHardwareEoX", p.Item2 == null || p.Item2.EoxId == null ? null
                            : new XElement(Suta + "item", new XElement(Eox + "hardwareEoXId", p.Item2.EoxId), new XElement(Eox + "productId", p.Item2.Id))),
                        new XElement(Eox + "partyReferenceId", p.Item1.Id), new XElement(Eox + "transactionId", arg("transactionId")))));
                case "getHardwareEoXBulletin":
                    return Wrap(name, args("hardwareEoXId").Select(id => catalog.Products.FirstOrDefault(p => p.EoxId == id)).Where(p => p != null)
                        .Select(p => new XElement(Suta + "getHardwareEoXBulletinReturn",
                            new XElement(Eox + "bulletinName", p.BulletinName), new XElement(Eox + "bulletinNumber", p.BulletinNumber),
                            new XElement(Eox + "bulletinPID", p.Id), new XElement(Eox + "bulletinURL", docsUrl + p.BulletinNumber),
                            Date(Eox + "endOfLastDateOfSupport", p.EndOfSupport), Date(Eox + "endOfSaleDate", p.EndOfSale),
                            new XElement(Eox + "hardwareEoXId", p.EoxId))));
                case "getHWEoxMigrationPIDs":
                    return Wrap(name, args("hardwareEoXID").Select(id => catalog.Products.FirstOrDefault(p => p.EoxId == id && p.MigrationPid != null)).Where(p => p != null)
                        .Select(p => new XElement(Suta + "getHWEoxMigrationPIDsReturn",
                            new XElement(Eox + "PID", p.Id), new XElement(Eox + "hardwareEOXId", p.EoxId),
                            new XElement(Eox + "migrationPIDObjects", new XElement(Suta + "item", new XElement(Eox + "migrationPID", p.MigrationPid))),
                            new XElement(Eox + "transactionId", arg("trxnId")))));
                case "getSoftwareEoX":
                    return Wrap(name, Profiled(user, arg("transactionId"), args("partyReferenceId")).Select(p =>
                    {
                        Release r = catalog.Release(p.Item1.SoftwareVersion);
                        return new XElement(Suta + "getSoftwareEoXReturn",
                            new XElement(Eox + "deviceSoftwareEoX", r == null || r.EoxId == null ? null : new XElement(Suta + "item",
                                new XElement(Eox + "softwareType", r.Type), new XElement(Eox + "softwareVersion", r.Version), new XElement(Eox + "swEOXId", r.EoxId))),
                            new XElement(Eox + "partyReferenceId", p.Item1.Id), new XElement(Eox + "transactionId", arg("transactionId")));
                    }));
                case "getSoftwareEoXBulletin":
                    return Wrap(name, args("swEOXId").Select(id => catalog.Releases.FirstOrDefault(r => r.EoxId == id)).Where(r => r != null)
                        .Select(r => new XElement(Suta + "getSoftwareEoXBulletinReturn",
                            new XElement(Eox + "bulletinNumber", r.BulletinNumber), new XElement(Eox + "bulletinURL", docsUrl + r.BulletinNumber),
                            Date(Eox + "endOfLifeDate", r.EndOfLife), Date(Eox + "endOfSaleDate", r.EndOfSale), new XElement(Eox + "softwareEoXId", r.EoxId))));
                case "getFN":
                    return Wrap(name, Profiled(user, arg("transactionId"), args("partyReferenceIds")).Select(p =>
                    {
                        var notices = catalog.FieldNotices.Where(f => p.Item2 != null && f.ProductId == p.Item2.Id).ToList();
                        return new XElement(Suta + "getFNReturn",
                            notices.Count == 0 ? null : new XElement(Fn + "deviceFN", notices.Select(f => new XElement(Fn + "fnId", f.Id)),
                                notices.Select(f => new XElement(Fn + "matchConfidence", string.IsNullOrEmpty(f.Caveat) ? "VUL" : "POTVUL")),
                                notices.Select(f => new XElement(Fn + "matchReason", "Product ID " + f.ProductId))),
                            new XElement(Fn + "partyRefId", p.Item1.Id), new XElement(Fn + "transactionId", arg("transactionId")));
                    }));
                case "getFNDetails":
                    return Wrap(name, args("fnIds").Select(id => catalog.FieldNotices.FirstOrDefault(f => f.Id == id)).Where(f => f != null)
                        .Select(f => new XElement(Suta + "getFNDetailsReturn", new XElement(Fn + "fieldNoticeName", f.Name),
                            new XElement(Fn + "fieldNoticeURL", docsUrl + "FN" + f.Id), Date(Fn + "firstPublishDate", f.FirstPublish), new XElement(Fn + "fnId", f.Id),
                            new XElement(Fn + "caveat", f.Caveat))));
                case "getPSIRT":
                    return Wrap(name, Profiled(user, arg("transactionId"), args("partyReferenceIds")).Select(p =>
                    {
                        Release r = catalog.Release(p.Item1.SoftwareVersion);
                        string[] ids = r == null ? new string[0] : r.PsirtIds;
                        return new XElement(Suta + "getPSIRTReturn",
                            new XElement(Psirt + "devicePsirt", ids.Length == 0 ? null : new XElement(Suta + "item",
                                new XElement(Psirt + "matchConfidence", ids.Select(i => new XElement(Suta + "item", "VUL"))),
                                new XElement(Psirt + "matchReason", ids.Select(i => new XElement(Suta + "item", "Software version " + r.Version))),
                                new XElement(Psirt + "psirtId", ids.Select(i => new XElement(Suta + "item", i))),
                                new XElement(Psirt + "softwareType", r.Type), new XElement(Psirt + "softwareVersion", r.Version))),
                            new XElement(Psirt + "partyRefId", p.Item1.Id), new XElement(Psirt + "transactionId", arg("transactionId")));
                    }));
                case "getPSIRTDetails":
                    return Wrap(name, args("psirtIds").Select(id => catalog.Advisories.FirstOrDefault(a => a.Id == id)).Where(a => a != null)
                        .Select(a => new XElement(Suta + "getPSIRTDetailsReturn", new XElement(Psirt + "documentNumber", a.DocumentNumber),
                            new XElement(Psirt + "externalURL", docsUrl + a.DocumentNumber), Date(Psirt + "firstPublished", a.FirstPublished),
                            new XElement(Psirt + "headline", a.Headline), Date(Psirt + "lastUpdated", a.LastUpdated),
                            new XElement(Psirt + "psirtId", a.Id), new XElement(Psirt + "revisionNumber", a.Revision))));
                case "registerParty":
                    if (!op.Descendants().Any(e => e.Name.LocalName == "partyContact")) throw new SoapFault("A registration needs at least one contact");
                    if (string.IsNullOrEmpty(arg("name"))) throw new SoapFault("A registration needs the customer's name");
                    return Wrap(name, new XElement(Suta + "registerPartyReturn", Inventory.Register(user)));
                case "getCustomerNames":
                {
                    string party = arg("partyName") ?? "", country = arg("country") ?? "";
                    if (party.Length == 0) throw new SoapFault("A customer search needs a name");
                    var found = catalog.Customers.Where(c => c.Name.StartsWith(party, StringComparison.OrdinalIgnoreCase)
                        && (country.Length == 0 || string.Equals(c.Country, country, StringComparison.OrdinalIgnoreCase)));
                    return Wrap(name, new XElement(Suta + "getCustomerNamesReturn", found.Select(c => new XElement(Suta + "custArray",
                        new XElement(Suta + "customerName", c.Name), new XElement(Suta + "addressLine1", c.Address), new XElement(Suta + "city", c.City),
                        new XElement(Suta + "state", c.State), new XElement(Suta + "country", c.Country), new XElement(Suta + "postalCode", c.PostalCode),
                        new XElement(Suta + "customerTheatre", c.Theatre), new XElement(Suta + "verticalMarket", c.Vertical), new XElement(Suta + "marketSegment", c.Segment)))));
                }
                case "getServiceStatus":
                {
                    Transaction t = Inventory.Get(user, arg("transactionId"));
                    return Wrap(name, new XElement(Suta + "return", new XElement(Suta + "cosStatus", t.State == "Complete" ? "Available" : "Unknown"),
                        new XElement(Suta + "ipv6Status", t.Ipv6State == "Available" ? "Available" : "Unknown"),
                        new XElement(Suta + "medianetStatus", t.MedianetDevices == null ? "Unknown" : t.State == "Complete" ? "Available" : "Unknown")));
                }
                case "submitReport":
                {
                    Transaction t = Inventory.Get(user, arg("transactionId"));
                    if (t.State == "Incomplete" || t.State == "Aborted") return Wrap(name, new XElement(Suta + "return", "FAILURE"));
                    Inventory.StartIpv6(t);
                    return Wrap(name, new XElement(Suta + "return", "SUBMITTED"));
                }
                case "getIpv6Scorecard":
                {
                    Transaction t = Inventory.Get(user, arg("transactionId"));
                    if (t.Ipv6State != "Available") throw new SoapFault("No IPv6 assessment is ready for " + t.Id);
                    return Wrap(name, new XElement(Suta + "return", Ipv6("deviceIpv6Capable", t, "capable"), Ipv6("deviceIpv6NotCapable", t, "not capable"),
                        Ipv6("devicesReqFurAnalysis", t, "analysis"), Ipv6("devicesReqUpgrade", t, "upgrade")));
                }
                case "runMedianetAssessment":
                {
                    Transaction t = Inventory.Get(user, arg("transactionId"));
                    lock (t) t.MedianetDevices = op.Descendants().Where(e => e.Name.LocalName == "devices").ToList();
                    return Wrap(name, new XElement(Suta + "runMedianetAssessmentStatus", "SUBMITTED"));
                }
                case "getMedianetReport":
                {
                    Transaction t = Inventory.Get(user, arg("transactionId"));
                    if (t.MedianetDevices == null) throw new SoapFault("No Medianet assessment was asked for " + t.Id);
                    return Wrap(name, new XElement(Suta + "return", t.MedianetDevices.Select(d => Medianet(t, d))));
                }
                default:
                    return null;
            }
        }

        static XElement Wrap(string operation, params object[] content)
        {
            return new XElement(Suta + (operation + "Response"), content);
        }

        static XElement Date(XName name, DateTime? value)
        {
            return value == null ? null : new XElement(name, value.Value.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
        }

        /// <summary>The asked devices of a profiled (complete) transaction that it holds, each with its catalogue product (or null).</summary>
        IEnumerable<Tuple<Device, Product>> Profiled(string user, string transactionId, string[] ids)
        {
            Transaction t = Inventory.Get(user, transactionId);
            if (t.State != "Complete") throw new SoapFault("Transaction " + t.Id + " is " + t.State + ": no data yet");
            return ids.Select(id => t.Devices.FirstOrDefault(d => d.Id == id)).Where(d => d != null)
                .Select(d => Tuple.Create(d, catalog.Product(d.PartNumber))).ToList();
        }

        XElement TransactionData(Device d, Product p)
        {
            return new XElement(Suta + "getTransactionDataReturn",
                new XElement(Trn + "partyReferenceId", d.Id),
                new XElement(Trn + "physical", new XElement(Trn + "physicalElements", new XElement(Suta + "item",
                    new XElement(Trn + "physicalElementName", d.PartNumber),
                    new XElement(Trn + "productFamilyName", p == null ? "" : p.Family),
                    p == null ? null : new XElement(Trn + "productID", new XElement(Suta + "item", new XElement(Trn + "productId", p.Id))),
                    p == null ? null : new XElement(Trn + "productTypeName", p.Type),
                    string.IsNullOrEmpty(d.SerialNumber) ? null : new XElement(Trn + "serialNoConfidenceLevel", "High"),
                    string.IsNullOrEmpty(d.SerialNumber) ? null : new XElement(Trn + "serialNum", d.SerialNumber),
                    d.SoftwareVersion == null ? null : new XElement(Trn + "software", new XElement(Suta + "item",
                        new XElement(Trn + "softwareTypeCd", d.SoftwareType), new XElement(Trn + "softwareVersionNum", d.SoftwareVersion)))))));
        }

        /// <summary>
        /// The devices of one IPv6 scorecard list: not in the catalogue, not capable; no release known, further
        /// analysis; a release before 15, an upgrade; otherwise capable.
        /// </summary>
        IEnumerable<XElement> Ipv6(string list, Transaction t, string category)
        {
            foreach (Device d in t.Devices)
            {
                Product p = catalog.Product(d.PartNumber);
                string v = d.SoftwareVersion;
                int major;
                string c = p == null ? "not capable" : v == null || !int.TryParse(v.Split('.')[0], out major) ? "analysis" : major < 15 ? "upgrade" : "capable";
                if (c == category)
                    yield return new XElement(Suta + list, new XElement(Suta + "deviceName", d.Id), new XElement(Suta + "osVersion", v),
                        new XElement(Suta + "productName", d.PartNumber), new XElement(Suta + "productType", p == null ? null : p.Type));
            }
        }

        /// <summary>A Medianet report line: a device is Medianet-enabled from release 15 on; earlier ones get a recommended package.</summary>
        XElement Medianet(Transaction t, XElement asked)
        {
            string id = asked.Elements().Where(e => e.Name.LocalName == "deviceId").Select(e => e.Value).FirstOrDefault();
            Device d = t.Devices.FirstOrDefault(x => x.Id == id);
            Product p = d == null ? null : catalog.Product(d.PartNumber);
            int major = 0;
            bool enabled = d != null && d.SoftwareVersion != null && int.TryParse(d.SoftwareVersion.Split('.')[0], out major) && major >= 15;
            return new XElement(Suta + "devices", new XElement(Suta + "deviceId", id),
                asked.Elements().Where(e => e.Name.LocalName == "focusAreas").Select(e => new XElement(Suta + "focusArea", e.Value)),
                new XElement(Suta + "medianetEnabled", enabled ? "true" : "false"),
                new XElement(Suta + "pin", asked.Elements().Where(e => e.Name.LocalName == "pin").Select(e => e.Value).FirstOrDefault()),
                d == null ? null : new XElement(Suta + "ipAddress", d.Ip),
                p == null ? null : new XElement(Suta + "productFamily", p.Family),
                new XElement(Suta + "recommendedPackage", enabled ? "" : "Software release 15 or later"),
                d == null ? null : new XElement(Suta + "softwareVersion", d.SoftwareVersion),
                new XElement(Suta + "trxnId", t.Id));
        }
    }
}
