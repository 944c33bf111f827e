/*
 * Reads deployment information with an unauthenticated GET to request.APIURL and deserializes the
 * body into DeployInfo. A non-success HTTP status returns the body text as Message with an HTTP
 * error status. A body that deserializes to an object gives success.
 */
using Newtonsoft.Json;
using SyriVo.Contracts;
using SyriVo.Contracts.Version;
using System.Net.Http;
using System.Threading.Tasks;
using SyriVo.Clients;

namespace SyriVo.Services
{
    public class DeployInfoService
    {
        public static async Task<DeployInfoResponse> GetInfo(BaseRequest request)
        {
            using (var client = ExtendedHttpClient.CreateClient())
            {
                // No Authorization header is set, even though the request type also carries a
                // token in the other services.
                HttpResponseMessage response = await client.GetAsync(request.APIURL);

                DeployInfoResponse ret = new DeployInfoResponse();

                if (!response.IsSuccessStatusCode)
                {
                    string er = await response.Content.ReadAsStringAsync();
                    ret.Message = er;
                    ret.Status = ResponseStatus.HttpErrorResponseStatus;
                }
                else
                {
                    // Stays ServiceErrorResponseStatus unless the body parses into DeployInfo.
                    ret.Status = ResponseStatus.ServiceErrorResponseStatus;

                    // Malformed JSON throws out of GetInfo, because nothing here catches it.
                    var jObject = JsonConvert.DeserializeObject<DeployInfo>(await response.Content.ReadAsStringAsync());

                    if (jObject != null)
                    {
                        ret.DeployInfo = jObject;
                        ret.Status = ResponseStatus.SuccessResponseStatus;
                    }
                }
                return ret;
            }
        }
    }
}
