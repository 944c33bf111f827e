/*
 * Contract for turning any object into JSON text and back.
 */
namespace Solbetia.Hub.Sprint.ApiClient.Interfaces
{
    public interface IApiClientJsonSerializer
    {
        string SerializeObject<T>(T obj);
        T DeserializeObject<T>(string json);
    }

}
