/*
 * Fetches a customer list from request.APIURL by posting a fixed JSON body with the caller's
 * bearer token, blocking on the asynchronous HttpClient calls. A non-success HTTP status returns
 * the response body as Message with an HTTP error status. Otherwise the "Customers" array is
 * turned into CustomerInfo items. Items that fail conversion are logged and dropped. The status
 * becomes success only if at least one customer remains, and stays at service error otherwise.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyriVo.Clients;
using SyriVo.Contracts;
using SyriVo.Contracts.AX;
using System;
using System.Reflection;
using System.Text;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http;

namespace SyriVo.Services
{
    public class AXInfoService
    {
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    public static AXCustomersResponse GetAXCustomers(BaseRequest request)
        {
            AXCustomersResponse ret = new AXCustomersResponse();

            using (var client = ExtendedHttpClient.CreateClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", request.Token);

                // Always sends {"CustomerId":0}.
                var jsonContent = "{\"CustomerId\":" + 0 + "}";

                HttpResponseMessage response = client.PostAsync(request.APIURL, new StringContent(jsonContent, Encoding.UTF8, "application/json")).Result;
                if (!response.IsSuccessStatusCode)
                {
                    string er = response.Content.ReadAsStringAsync().Result;
                    ret.Message = er;
                    ret.Status = ResponseStatus.HttpErrorResponseStatus;
                    return ret;
                }
                // Service error is the default until at least one customer is parsed.
                ret.Status = ResponseStatus.ServiceErrorResponseStatus;

                var resp = response.Content.ReadAsStringAsync().Result;

                // The response body is read again here for parsing. A body that is not a JSON
                // object makes jObject null and leaves Customers unset.
                var jObject = JsonConvert.DeserializeObject(response.Content.ReadAsStringAsync().Result) as JObject;

                JToken foundToken;
                if (jObject != null 
                    && jObject.TryGetValue("Customers", out foundToken) 
                    && foundToken != null
                    && foundToken != null)
                {
                    // Each entry is converted on its own, so a missing or mistyped Id, IsDefault
                    // or Name drops only that entry. The null markers are removed by the Where
                    // filter.
                    ret.Customers = foundToken.Select(cur =>
                    {
                        try
                        {
                            return new CustomerInfo() {
                                Id = cur.Value<int>("Id"),
                                IsDefault = cur.Value<bool>("IsDefault"),
                                Name = cur.Value<string>("Name")
                            };
                        }
                        catch(Exception ex)
                        {
                            _log.Error(ex.ToString());
                            return null;
                        }
                    }).Where(cur=>cur!=null).ToList();
                }

                // An empty array, or one where every entry failed, leaves the service error status
                // in place.
                if (ret.Customers != null && ret.Customers.Any())
                {
                    ret.Status = ResponseStatus.SuccessResponseStatus;
                }
                return ret;
            }
        }

    }
}
