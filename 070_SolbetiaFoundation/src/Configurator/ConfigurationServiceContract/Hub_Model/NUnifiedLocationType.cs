/*
 * Data-contract enum of location kinds, with explicit values 0 through 3. Each member serializes
 * under an EnumMember string that matches its name.
 */
using System.Runtime.Serialization;
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Hub_Model
{
    [DataContract]
    public enum NUnifiedLocationType : int
    {
        [EnumMember(Value = "UnknownType")]
        UnknownType = 0,
        [EnumMember(Value = "InstallType")]
        InstallType = 1,
        [EnumMember(Value = "BillingType")]
        BillingType = 2,
        [EnumMember(Value = "ShippingType")]
        ShippingType = 3,
    }
}
