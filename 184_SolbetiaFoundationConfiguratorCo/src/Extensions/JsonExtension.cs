/*
 * Converts objects to and from UTF-8 JSON text with DataContractJsonSerializer over an in-memory
 * stream, typed by the static T rather than the runtime type.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public static class JSonExtension
    {
        public static string ToJson<T>(this T data)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, data);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T Deserialise<T>(this string json)
        {
            try
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                {
                    return (T)serializer.ReadObject(stream);
                }
            }
            catch
            {
                // Any failure, including malformed JSON or a null string, gives default(T), which
                // is null for reference types, so a null result may mean the input could not be
                // read.
                return default(T);
            }

        }
    }
}
