/*
 * StringEnumConverter makes the mapping JSON use the names "AppData" and "ProgramData"; no member
 * is 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Solbetia.AppStream
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SpecialFolderType
    {
        [EnumMember(Value = "AppData")] AppData = 1,
        [EnumMember(Value = "ProgramData")] ProgramData = 2,
    }
}
