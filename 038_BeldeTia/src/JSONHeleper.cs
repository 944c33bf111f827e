/*
 * Converts objects to and from JSON strings with DataContractJsonSerializer, using UTF-8 in both
 * directions.
 */
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;

namespace BeldeTia
{
    public class JSONHeleper
    {
        public static string ToJson<T>(T data) 
        {
            var ser = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream memoryStream = new MemoryStream())
            {
                ser.WriteObject(memoryStream, data);
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Any failure, including null or malformed input, is swallowed and yields default(T),
        /// which is null for reference types, so a null result can mean a parse error or a literal
        /// null.
        /// </summary>
        public static T Deserialise<T>(string json)
        {
            try
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                {
                    return (T)ser.ReadObject(stream);
                }
            }
            catch {
            }
            return default(T);
        }
    }
}
