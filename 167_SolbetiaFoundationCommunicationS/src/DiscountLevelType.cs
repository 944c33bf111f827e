/*
 * Names the levels a discount can be applied at, each serialized by data contract under a string
 * equal to its member name.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    [DataContract]
    public enum DiscountLevelType
    {
        /// <summary>
        /// PROJECT_DISCOUNT_LEVEL is value zero, so it is the default when no level is set.
        /// </summary>
        [EnumMember(Value = "PROJECT_DISCOUNT_LEVEL")]
        PROJECT_DISCOUNT_LEVEL,
        [EnumMember(Value = "QUOTE_DISCOUNT_LEVEL")]
        QUOTE_DISCOUNT_LEVEL,
        [EnumMember(Value = "INSTANCE_DISCOUNT_LEVEL")]
        INSTANCE_DISCOUNT_LEVEL,
        [EnumMember(Value = "QUOTE_NONOVERWRITE_DISCOUNT_LEVEL")]
        QUOTE_NONOVERWRITE_DISCOUNT_LEVEL
    }
}
