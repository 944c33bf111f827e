using System;

namespace BeldeTia
{
    /// <summary>
    /// The XML helpers of AsyncInvoker in the extension form the service classes call them in.
    /// </summary>
    public static class CCWUtil
    {
        public static string SerializeObjectUTF8<T>(this T toSerialize)
        {
            return AsyncInvoker<string, string, string>.SerializeObjectUTF8(toSerialize);
        }

        public static object XmlDeserializeFromString(this string objectData, Type type)
        {
            return AsyncInvoker<string, string, string>.XmlDeserializeFromString(objectData, type);
        }
    }
}
