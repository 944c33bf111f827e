/*
 * Names the categories an order analytic entry can fall into, each serialized under a string equal
 * to its member name.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    [DataContract]
    public enum OrderAnalyticCategory
    {
        [EnumMember(Value = "Product")]
        Product,
        [EnumMember(Value = "Service")]
        Service,
        [EnumMember(Value = "Subscription")]
        Subscription,
        [EnumMember(Value = "MSG")]
        MSG,
        [EnumMember(Value = "XAAS")]
        XAAS,
        /// <summary>
        /// Undefined is the last member, so the default value zero is Product, not Undefined.
        /// </summary>
        [EnumMember(Value = "Undefined")]
        Undefined
    }
}
