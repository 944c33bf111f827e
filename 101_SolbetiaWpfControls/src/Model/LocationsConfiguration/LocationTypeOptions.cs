/*
 * Location kinds numbered 1 to 4 for data-contract serialization. Each EnumMember text equals its
 * member name, and no member is zero.
 */
using System.Runtime.Serialization;

namespace Solbetia.WpfControls.Model.LocationsConfiguration
{
    /// <summary>
    /// Location types.
    /// </summary>
    [DataContract]
    public enum LocationTypeOptions
    {
        [EnumMember(Value = "Install")]
        Install = 1,
        [EnumMember(Value = "Billing")]
        Billing = 2,
        [EnumMember(Value = "Shipping")]
        Shipping = 3,
        [EnumMember(Value = "Sold")]
        Sold = 4
    }
}
