/*
 * Fetches a service-to-product mapping from a catalog REST endpoint. GetServiceToProduct builds an
 * XML request from the price list's short description and the item list. CallREST posts it with a
 * bearer token supplied by the caller, and the XML reply is deserialized and passed to the mapping
 * parser.
 */
using BeldeTia.Contract;
using BeldeTia.Helpers;
using System.Collections.Generic;
using System.Net;

namespace BeldeTia.Services
{
    public class CatalogService
    {
        #region Catalog
        
        public static Dictionary<string, string> GetServiceToProduct(ConfigSetRequestParam param, string token, IEnumerable<string> list, out CommunicationError err)
        {
            string requestString = OAGICatalogParserRequest.GenerateRequest(false, param.PriceListInfo.ShortDescription, list).SerializeObjectUTF8();
            // The JSON flag is false here, so the request and reply use XML content types. err is
            // filled by CallREST and handed straight back to the caller.
            string responseString = CallREST(param, token, requestString, false, out err);
            if (responseString != null)
            {
                CatalogAPI.Response.ShowCatalogType responseProd = responseString.XmlDeserializeFromString(typeof(CatalogAPI.Response.ShowCatalogType)) as CatalogAPI.Response.ShowCatalogType;
                if (responseProd != null)
                {
                    return OAGICatalogParserResponse.GetServiceToProductMapping(responseProd);
                }
            }
            // Null covers both an empty reply and a reply that isn't a ShowCatalogType. In either
            // case err may still be null.
            return null;
        }

        public static string CallREST(ConfigSetRequestParam param, string token, string requestStr, bool bIsJson, out CommunicationError err)
        {
            // The target is always the CatalogGetItemInformation address, whatever the request
            // contains.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(param.ccw_ws_endpointAddress.CatalogGetItemInformation);
            bool bIsGzip = false;
            request.Method = "POST";
            request.ContentType = bIsJson ? "application/json" : "application/xml";
            request.Accept = bIsJson ? "application/json" : "application/xml";
            request.Headers["Authorization"] = "Bearer " + token;
            if (param != null && param.ApplicationWebProxy != null)
            {
                request.Proxy = param.ApplicationWebProxy;
            }
            err = null;
            request.Headers["Accept-Encoding"] = "gzip,deflate";
            // A file extension is passed only for JSON; XML calls pass null. The gzip flag comes
            // back by ref but is not read afterwards.
            return HttpRequestHelper.InvokeHttpRequest(param, requestStr, request, "CatalogOAGI", bIsJson ? ".json" : null, false, ref err, ref bIsGzip);
        }
        #endregion
    }
}
