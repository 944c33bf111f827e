// Stand-in for the salesforce.com record pages that the Salesforce link dialog (105 FormLink) browses:
// GET secur/frontdoor.jsp?sid=SESSION&retURL=URL signs the session in and redirects to URL; GET /<key prefix>/o
// lists the records of that type, each a link to /<id>; GET /<id> shows the record's fields.
using System.Linq;
using System.Net;
using System.Security;
using System.Text;

namespace SalesforceServer
{
    public partial class SalesforceServer
    {
        private void Page(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Trim('/'), html;
            int status = 200;
            lock (_lock)
            {
                TypeDef list = path.EndsWith("/o") ? _types.Values.FirstOrDefault(t => t.Prefix + "/o" == path) : null;
                Record record;
                if (path == "secur/frontdoor.jsp" && _sessions.Contains(ctx.Request.QueryString["sid"] ?? ""))
                {
                    ctx.Response.Redirect(ctx.Request.QueryString["retURL"] ?? BaseUrl);
                    ctx.Response.Close();
                    return;
                }
                if (path == "secur/frontdoor.jsp") { status = 401; html = "<h1>Invalid session</h1>"; }
                else if (list != null)
                    html = "<h1>" + list.Label + "s</h1><ul>" + string.Concat(Records(list.Name).Select(r => "<li><a href=\"/" + r.Fields["Id"] + "\">"
                        + SecurityElement.Escape(r.Fields.ContainsKey("Name") ? r.Fields["Name"] : r.Fields["Id"]) + "</a></li>")) + "</ul>";
                else if (_records.TryGetValue(path, out record))
                    html = "<h1>" + _types[record.Type].Label + "</h1><table>" + string.Concat(record.Fields.Where(f => f.Key != "Body")
                        .Select(f => "<tr><th>" + f.Key + "</th><td>" + SecurityElement.Escape(f.Value) + "</td></tr>")) + "</table>";
                else { status = 404; html = "<h1>Data not found</h1>"; }
            }
            byte[] data = Encoding.UTF8.GetBytes("<html><body>" + html + "</body></html>");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/html; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.OutputStream.Close();
        }
    }
}
