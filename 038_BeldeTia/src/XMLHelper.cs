/*
 * Serializes an object to text by writing it with a DataContractSerializer into an in-memory
 * stream, then reading that stream back as a string.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Xml.Serialization;

namespace BeldeTia
{
    public  class XMLHelper
    {

        /// <summary>
        /// datacontract序列化【内存流】
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objectToSerialize"></param>
        /// <returns></returns>
        public static string DataContractSerializeObject<T>(T objectToSerialize)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The contract is built from the static type T, so the root name and namespace
                // come from T's DataContract attributes.
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(memoryStream, objectToSerialize);
                // WriteObject leaves the position at the end, so without rewinding ReadToEnd would
                // return an empty string.
                memoryStream.Seek(0, SeekOrigin.Begin);
                using (StreamReader streamReader = new StreamReader(memoryStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
    }
}
