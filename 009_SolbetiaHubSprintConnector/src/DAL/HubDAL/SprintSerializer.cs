/*
 * Turns objects into JSON text and back for the Hub API client by passing each call straight to
 * Newtonsoft.Json's static JsonConvert methods.
 */
using Newtonsoft.Json;
using Solbetia.Hub.Sprint.ApiClient.Interfaces;

namespace Solbetia.Hub.Sprint.Connector.DAL.HubDAL
{
    /// <summary>
    /// The Hub API client's JSON serializer, over Newtonsoft.Json.
    /// </summary>
    internal class SprintSerializer : IApiClientJsonSerializer
    {
        public string SerializeObject<T>(T obj)
        {
            // No settings are passed, so any JsonConvert.DefaultSettings set elsewhere in the
            // process also shape this output.
            return JsonConvert.SerializeObject(obj);
        }

        public T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
