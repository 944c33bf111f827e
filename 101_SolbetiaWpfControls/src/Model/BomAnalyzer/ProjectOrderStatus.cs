/*
 * The EnumMember values set the serialized text, so Not_Ordered is written as "Not Ordered".
 */
using System.Runtime.Serialization;

namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    [DataContract]
    public enum ProjectOrderStatus
    {
        [EnumMember(Value = "Ordered")]
        Ordered = 1,
        [EnumMember(Value = "Not Ordered")]
        Not_Ordered = 2
    }
}
