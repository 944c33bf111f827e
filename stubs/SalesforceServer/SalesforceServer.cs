// Stand-in for the salesforce.com partner SOAP API that 011 SalesforceConnector calls, on 127.0.0.1.
// Start:  mono SalesforceServer.exe PORT STORAGE_DIR USER PASSWORD TOKEN
//         or in-process: new SalesforceServer.SalesforceServer(port, storageDir, user, password, token).Start() ... Stop()
// Point the connector's Salesforce XML <TargetURL> at LoginUrl (http://127.0.0.1:PORT/services/Soap/u/18.0).
// login accepts the configured user with password+token and refuses any other (INVALID_LOGIN); every other call
// needs the session it issued (INVALID_SESSION_ID). Objects: Account, Opportunity, Attachment, Note, Pricebook2,
// PricebookEntry, OpportunityLineItem. query runs a SOQL subset (SELECT fields, also Parent.Field, FROM type
// WHERE a = 'x' [AND ...], a IN (...), a = true); create, update, delete, retrieve and describe work on the
// stored records. An attachment's body is also written to STORAGE_DIR/<id>-<name>.
// GET serves the record pages the link dialog's browser opens (SalesforceServer.Pages.cs).
// SALESFORCE_STANDIN_LOG=1 writes each request and reply to stderr.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace SalesforceServer
{
    public partial class SalesforceServer
    {
        class FieldDef { public string Name, Label, Type, ReferenceTo, Relationship; }
        class TypeDef { public string Name, Label, Prefix; public List<FieldDef> Fields = new List<FieldDef>(); }
        public class Record { public string Type; public Dictionary<string, string> Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }
        class Fault : Exception { public string Code; public Fault(string code, string message) : base(message) { Code = code; } }

        const string P = "urn:partner.soap.sforce.com", S = "urn:sobject.partner.soap.sforce.com";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _storage, _user, _password, _token;
        private readonly Dictionary<string, TypeDef> _types = new Dictionary<string, TypeDef>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Ids are matched exactly as stored, so the 15-character form of an id, which the
        /// Salesforce API also accepts, finds nothing here.
        /// </summary>
        private readonly Dictionary<string, Record> _records = new Dictionary<string, Record>();
        private readonly HashSet<string> _sessions = new HashSet<string>();
        private readonly object _lock = new object();
        private int _next = 1;

        public SalesforceServer(int port, string storageDir, string user, string password, string token)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _storage = storageDir;
            _user = user; _password = password; _token = token ?? "";
            Directory.CreateDirectory(storageDir);
            _listener.Prefixes.Add(BaseUrl);
            Define("Account", "Account", "001", "Name:Account Name:string", "Industry:Industry:picklist");
            Define("Opportunity", "Opportunity", "006", "Name:Opportunity Name:string", "StageName:Stage:picklist", "Amount:Amount:currency",
                "CloseDate:Close Date:date", "Description:Description:textarea", "AccountId:Account ID:reference:Account:Account",
                "Pricebook2Id:Price Book ID:reference:Pricebook2:Pricebook2");
            Define("Attachment", "Attachment", "00P", "Name:File Name:string", "Body:Body:base64", "ParentId:Parent ID:reference:Opportunity:Parent",
                "IsPrivate:Private:boolean", "ContentType:Content Type:string");
            Define("Note", "Note", "002", "Title:Title:string", "Body:Body:textarea", "ParentId:Parent ID:reference:Opportunity:Parent", "IsPrivate:Private:boolean");
            Define("Pricebook2", "Price Book", "01s", "Name:Price Book Name:string", "IsActive:Active:boolean");
            Define("PricebookEntry", "Price Book Entry", "01u", "Name:Product Name:string", "ProductCode:Product Code:string", "UnitPrice:List Price:currency",
                "Pricebook2Id:Price Book ID:reference:Pricebook2:Pricebook2");
            Define("OpportunityLineItem", "Opportunity Product", "00k", "OpportunityId:Opportunity ID:reference:Opportunity:Opportunity",
                "PricebookEntryId:Price Book Entry ID:reference:PricebookEntry:PricebookEntry", "Quantity:Quantity:double", "UnitPrice:Sales Price:currency",
                "Description:Line Description:string");
        }

        public string BaseUrl { get; }
        public string LoginUrl => BaseUrl + "services/Soap/u/18.0";

        private void Define(string name, string label, string prefix, params string[] fields)
        {
            TypeDef t = new TypeDef { Name = name, Label = label, Prefix = prefix };
            t.Fields.Add(new FieldDef { Name = "Id", Label = label + " ID", Type = "id" });
            foreach (string f in fields)
            {
                string[] p = f.Split(':');
                t.Fields.Add(new FieldDef { Name = p[0], Label = p[1], Type = p[2], ReferenceTo = p.Length > 3 ? p[3] : null, Relationship = p.Length > 4 ? p[4] : null });
            }
            _types.Add(name, t);
        }

        /// <summary>Stores a record and returns its id (the type's key prefix and a counter, 18 characters).</summary>
        public string Insert(string type, IDictionary<string, string> fields)
        {
            lock (_lock)
            {
                TypeDef t = _types[type];
                // The suffix is fixed at AAA rather than the checksum Salesforce derives from the
                // case of the first fifteen characters. The two agree only when those characters
                // hold no capital letter, so ids with the 00P prefix carry a suffix Salesforce
                // would not give.
                string id = t.Prefix + (_next++).ToString("D12") + "AAA";
                Record r = new Record { Type = t.Name };
                foreach (var f in fields) r.Fields[f.Key] = f.Value;
                r.Fields["Id"] = id;
                _records.Add(id, r);
                if (t.Name == "Attachment" && r.Fields.ContainsKey("Body"))
                    File.WriteAllBytes(Path.Combine(_storage, id + "-" + (r.Fields.ContainsKey("Name") ? r.Fields["Name"] : "body")), Convert.FromBase64String(r.Fields["Body"]));
                return id;
            }
        }

        /// <summary>The stored records of a type.</summary>
        public List<Record> Records(string type)
        {
            lock (_lock) return _records.Values.Where(r => string.Equals(r.Type, type, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        public static void Main(string[] args)
        {
            int port;
            if (args.Length < 5 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SalesforceServer.exe PORT STORAGE_DIR USER PASSWORD TOKEN");
                Environment.Exit(2);
                return;
            }
            var server = new SalesforceServer(port, args[1], args[2], args[3], args[4]);
            string account = server.Insert("Account", new Dictionary<string, string> { { "Name", "Acme Networks" } });
            server.Insert("Opportunity", new Dictionary<string, string> { { "Name", "Campus refresh" }, { "StageName", "Prospecting" }, { "Amount", "125000" }, { "AccountId", account } });
            server.Start();
            Console.WriteLine("Salesforce stand-in: {0}, storage {1}, user {2}", server.LoginUrl, args[1], args[2]);
            Thread.Sleep(Timeout.Infinite);
        }

        public SalesforceServer Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try { var ctx = _listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => Handle(ctx)); }
                    catch (Exception) { return; }
                }
            }) { IsBackground = true }.Start();
            return this;
        }

        public void Stop() { _listener.Stop(); _listener.Close(); }

        private void Handle(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod == "GET") { Page(ctx); return; }
            string reply, logged = "";
            int status = 200;
            try
            {
                XmlDocument request = new XmlDocument();
                using (StreamReader reader = new StreamReader(ctx.Request.InputStream)) request.LoadXml(reader.ReadToEnd());
                logged = request.OuterXml;
                XmlElement body = (XmlElement)request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0];
                XmlElement call = body.ChildNodes.OfType<XmlElement>().First();
                lock (_lock)
                {
                    if (call.LocalName != "login")
                    {
                        XmlNode session = request.GetElementsByTagName("sessionId", P).Cast<XmlNode>().FirstOrDefault();
                        if (session == null || !_sessions.Contains(session.InnerText))
                            throw new Fault("INVALID_SESSION_ID", "INVALID_SESSION_ID: Invalid Session ID found in SessionHeader: Illegal Session");
                    }
                    reply = "<" + call.LocalName + "Response>" + Dispatch(call) + "</" + call.LocalName + "Response>";
                }
            }
            catch (Fault f)
            {
                status = 500;
                reply = "<soapenv:Fault xmlns=\"\"><faultcode>sf:" + f.Code + "</faultcode><faultstring>" + SecurityElement.Escape(f.Message) + "</faultstring></soapenv:Fault>";
            }
            catch (Exception ex)
            {
                status = 500;
                reply = "<soapenv:Fault xmlns=\"\"><faultcode>soapenv:Client</faultcode><faultstring>" + SecurityElement.Escape(ex.Message) + "</faultstring></soapenv:Fault>";
            }
            if (Environment.GetEnvironmentVariable("SALESFORCE_STANDIN_LOG") != null) Console.Error.WriteLine(status + " " + logged + " => " + reply);
            byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns=\""
                + P + "\" xmlns:sf=\"" + S + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soapenv:Body>" + reply + "</soapenv:Body></soapenv:Envelope>");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.OutputStream.Close();
        }

        private static IEnumerable<XmlElement> Args(XmlElement call, string name)
        {
            return call.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == name);
        }

        private string Dispatch(XmlElement call)
        {
            switch (call.LocalName)
            {
                case "login":
                    if (Args(call, "username").First().InnerText != _user || Args(call, "password").First().InnerText != _password + _token)
                        throw new Fault("INVALID_LOGIN", "INVALID_LOGIN: Invalid username, password, security token; or user locked out.");
                    string session = Guid.NewGuid().ToString("N");
                    _sessions.Add(session);
                    // The result has no userInfo or metadataServerUrl, both of which a Salesforce
                    // login result includes, and sessions issued here never expire.
                    return "<result><passwordExpired>false</passwordExpired><serverUrl>" + LoginUrl + "/00D000000000001</serverUrl><sessionId>" + session
                        + "</sessionId><userId>005000000000001AAA</userId></result>";
                // The session stays in _sessions and keeps working after logout, whereas
                // Salesforce ends it.
                case "logout": return "";
                case "query": return "<result>" + Query(Args(call, "queryString").First().InnerText) + "</result>";
                case "create": return string.Concat(Args(call, "sObjects").Select(o => Save(o, true)));
                case "update": return string.Concat(Args(call, "sObjects").Select(o => Save(o, false)));
                // Only the named record is removed. Attachments, notes and line items that point
                // at it stay stored, whereas Salesforce deletes these children with their parent.
                case "delete":
                    return string.Concat(Args(call, "ids").Select(e => _records.Remove(e.InnerText)
                        ? "<result><id>" + e.InnerText + "</id><success>true</success></result>"
                        : "<result><errors><message>entity is deleted</message><statusCode>ENTITY_IS_DELETED</statusCode></errors><id>" + e.InnerText + "</id><success>false</success></result>"));
                case "retrieve":
                    string[] fields = Args(call, "fieldList").First().InnerText.Split(',').Select(f => f.Trim()).ToArray();
                    return string.Concat(Args(call, "ids").Select(e => _records.ContainsKey(e.InnerText) ? "<result>" + RecordXml(_records[e.InnerText], fields) + "</result>" : "<result xsi:nil=\"true\"/>"));
                case "describeGlobal":
                    return "<result><encoding>UTF-8</encoding><maxBatchSize>200</maxBatchSize>" + string.Concat(_types.Values.Select(t => "<sobjects><custom>false</custom><keyPrefix>"
                        + t.Prefix + "</keyPrefix><label>" + t.Label + "</label><labelPlural>" + t.Label + "s</labelPlural><name>" + t.Name + "</name></sobjects>")) + "</result>";
                case "describeSObject": return Describe(Args(call, "sObjectType").First().InnerText);
                case "describeSObjects": return string.Concat(Args(call, "sObjectType").Where(e => e.InnerText != "").Select(e => Describe(e.InnerText)));
                default: throw new Fault("UNKNOWN_EXCEPTION", "Unknown operation " + call.LocalName);
            }
        }

        private TypeDef Type(string name)
        {
            TypeDef t;
            if (!_types.TryGetValue(name, out t)) throw new Fault("INVALID_TYPE", "INVALID_TYPE: sObject type '" + name + "' is not supported.");
            return t;
        }

        private string Describe(string name)
        {
            TypeDef t = Type(name);
            StringBuilder sb = new StringBuilder("<result>");
            // Child relationship names are the child type plus s, and cascadeDelete is always
            // false. So Pricebook2 shows Opportunitys and PricebookEntrys, where Salesforce uses
            // Opportunities and PricebookEntries and marks master-detail children such as
            // OpportunityLineItem as cascading.
            foreach (TypeDef child in _types.Values)
                foreach (FieldDef f in child.Fields.Where(f => f.ReferenceTo == t.Name))
                    sb.Append("<childRelationships><cascadeDelete>false</cascadeDelete><childSObject>" + child.Name + "</childSObject><field>" + f.Name + "</field><relationshipName>"
                        + child.Name + "s</relationshipName></childRelationships>");
            sb.Append("<custom>false</custom>");
            foreach (FieldDef f in t.Fields)
                sb.Append("<fields><calculated>false</calculated><createable>" + (f.Name != "Id" ? "true" : "false") + "</createable><custom>false</custom><label>" + f.Label
                    + "</label><length>255</length><name>" + f.Name + "</name><nillable>true</nillable>"
                    + (f.ReferenceTo != null ? "<referenceTo>" + f.ReferenceTo + "</referenceTo><relationshipName>" + f.Relationship + "</relationshipName>" : "")
                    + "<type>" + f.Type + "</type><updateable>" + (f.Name != "Id" ? "true" : "false") + "</updateable></fields>");
            return sb.Append("<keyPrefix>" + t.Prefix + "</keyPrefix><label>" + t.Label + "</label><labelPlural>" + t.Label + "s</labelPlural><name>" + t.Name
                + "</name><updateable>true</updateable><urlDetail>" + BaseUrl + "{ID}</urlDetail></result>").ToString();
        }

        /// <summary>One create or update; field errors are reported in the result, as the API does.</summary>
        private string Save(XmlElement o, bool create)
        {
            string type = o.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "type").Select(e => e.InnerText).FirstOrDefault();
            string id = o.ChildNodes.OfType<XmlElement>().Where(e => string.Equals(e.LocalName, "Id", StringComparison.OrdinalIgnoreCase) && e.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") != "true").Select(e => e.InnerText).FirstOrDefault();
            // fieldsToNull elements are dropped, so the fields they name keep their values,
            // whereas Salesforce sets them to null.
            Dictionary<string, string> values = o.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName != "type" && !string.Equals(e.LocalName, "Id", StringComparison.OrdinalIgnoreCase) && e.LocalName != "fieldsToNull")
                .ToDictionary(e => e.LocalName, e => e.InnerText, StringComparer.OrdinalIgnoreCase);
            Func<string, string, string> error = (code, message) => "<result><errors><message>" + SecurityElement.Escape(message) + "</message><statusCode>" + code
                + "</statusCode></errors><id xsi:nil=\"true\"/><success>false</success></result>";
            TypeDef t;
            if (!_types.TryGetValue(type ?? "", out t)) return error("INVALID_TYPE", "sObject type '" + type + "' is not supported.");
            string unknown = values.Keys.FirstOrDefault(k => t.Fields.All(f => !string.Equals(f.Name, k, StringComparison.OrdinalIgnoreCase)));
            if (unknown != null) return error("INVALID_FIELD", "No such column '" + unknown + "' on entity '" + t.Name + "'.");
            // Only the existence of a referenced id is checked, not its type, and no value is
            // checked against its field type. Required fields are not enforced either, so an
            // Opportunity without StageName or CloseDate is stored, which Salesforce refuses.
            foreach (FieldDef f in t.Fields.Where(f => f.ReferenceTo != null && values.ContainsKey(f.Name) && values[f.Name] != ""))
                if (!_records.ContainsKey(values[f.Name])) return error("ENTITY_IS_DELETED", "entity is deleted");
            if (create)
                return "<result><id>" + Insert(t.Name, values) + "</id><success>true</success></result>";
            Record r;
            if (id == null || !_records.TryGetValue(id, out r)) return error("ENTITY_IS_DELETED", "entity is deleted");
            foreach (var v in values) r.Fields[v.Key] = v.Value;
            return "<result><id>" + id + "</id><success>true</success></result>";
        }

        private string RecordXml(Record r, IEnumerable<string> fields)
        {
            StringBuilder sb = new StringBuilder("<sf:type>" + r.Type + "</sf:type><sf:Id>" + r.Fields["Id"] + "</sf:Id>");
            foreach (var group in fields.Where(f => !string.Equals(f, "Id", StringComparison.OrdinalIgnoreCase)).GroupBy(f => f.Contains(".") ? f.Substring(0, f.IndexOf('.')) : f, StringComparer.OrdinalIgnoreCase))
            {
                if (group.First().Contains("."))
                {
                    FieldDef rel = _types[r.Type].Fields.FirstOrDefault(f => string.Equals(f.Relationship, group.Key, StringComparison.OrdinalIgnoreCase));
                    string parentId;
                    Record parent = rel != null && r.Fields.TryGetValue(rel.Name, out parentId) && parentId != null && _records.ContainsKey(parentId) ? _records[parentId] : null;
                    if (parent == null) { sb.Append("<sf:" + group.Key + " xsi:nil=\"true\"/>"); continue; }
                    sb.Append("<sf:" + group.Key + ">" + RecordXml(parent, group.Select(f => f.Substring(f.IndexOf('.') + 1))) + "</sf:" + group.Key + ">");
                }
                else
                {
                    string value;
                    sb.Append(r.Fields.TryGetValue(group.Key, out value) ? "<sf:" + group.Key + ">" + SecurityElement.Escape(value) + "</sf:" + group.Key + ">" : "<sf:" + group.Key + " xsi:nil=\"true\"/>");
                }
            }
            return sb.ToString();
        }

        /// <summary>SELECT a, b, Parent.c FROM Type [WHERE x = 'v' [AND y IN ('a','b')] [AND z = true]]</summary>
        private string Query(string soql)
        {
            Match m = Regex.Match(soql, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)(?:\s+WHERE\s+(.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success) throw new Fault("MALFORMED_QUERY", "MALFORMED_QUERY: unexpected token in '" + soql + "'");
            TypeDef t = Type(m.Groups[2].Value);
            string[] fields = m.Groups[1].Value.Split(',').Select(f => f.Trim()).ToArray();
            foreach (string f in fields.Where(f => !f.Contains(".")))
                if (t.Fields.All(d => !string.Equals(d.Name, f, StringComparison.OrdinalIgnoreCase)))
                    throw new Fault("INVALID_FIELD", "INVALID_FIELD: No such column '" + f + "' on entity '" + t.Name + "'.");
            IEnumerable<Record> rows = _records.Values.Where(r => r.Type == t.Name);
            if (m.Groups[3].Success)
                foreach (string cond in Regex.Split(m.Groups[3].Value, @"\s+AND\s+", RegexOptions.IgnoreCase))
                {
                    Match c = Regex.Match(cond, @"^\s*([\w.]+)\s*(=|IN)\s*(.+?)\s*$", RegexOptions.IgnoreCase);
                    if (!c.Success) throw new Fault("MALFORMED_QUERY", "MALFORMED_QUERY: unexpected condition '" + cond + "'");
                    string field = c.Groups[1].Value;
                    List<string> allowed = Regex.Matches(c.Groups[3].Value, @"'((?:\\.|[^'\\])*)'|\b(true|false)\b", RegexOptions.IgnoreCase).Cast<Match>()
                        .Select(v => v.Groups[1].Success ? Regex.Unescape(v.Groups[1].Value) : v.Groups[2].Value).ToList();
                    rows = rows.Where(r => allowed.Any(a => string.Equals(Value(r, field), a, StringComparison.OrdinalIgnoreCase))).ToList();
                }
            List<Record> found = rows.ToList();
            // All rows come back in one batch with done true and a nil queryLocator. Salesforce
            // pages larger results and returns a locator for queryMore, which Dispatch does not
            // handle.
            return "<done>true</done><queryLocator xsi:nil=\"true\"/>" + string.Concat(found.Select(r => "<records>" + RecordXml(r, fields) + "</records>")) + "<size>" + found.Count + "</size>";
        }

        private string Value(Record r, string field)
        {
            if (field.Contains("."))
            {
                string relationship = field.Substring(0, field.IndexOf('.'));
                FieldDef rel = _types[r.Type].Fields.FirstOrDefault(f => string.Equals(f.Relationship, relationship, StringComparison.OrdinalIgnoreCase));
                string parentId;
                if (rel == null || !r.Fields.TryGetValue(rel.Name, out parentId) || parentId == null || !_records.ContainsKey(parentId)) return null;
                return Value(_records[parentId], field.Substring(field.IndexOf('.') + 1));
            }
            string value;
            return r.Fields.TryGetValue(field, out value) ? value : null;
        }
    }
}
