/*
 * Declares the enums shared by the contracts: product kinds, service return codes, failure reasons
 * and the source of override info. All but ProductType carry DataContract and EnumMember
 * attributes for serialization.
 */
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    /// <summary>
    /// Members are numbered from 0 in order, so BUNDLE is 0 and is the default value, while Bundle
    /// is a separate 12. Inserting a member shifts the number of every later one.
    /// </summary>
    public enum ProductType
    {
        BUNDLE,
        ATO,
        SPARE,
        SERVICE,
        SUBSCRIPTION,
        UserPicked,
        Included,
        DISTI,
        UNKNOWN,
        ityp_undefined,
        ityp_sellable,
        Server,
        Bundle,
        System,
        Option,
        NoProduct,
        NotAssigned,
        Cable,
        COSServicebuy,
        Software,
        Services,
        ConfigBase,
        Container,
        Cisco,
        Upgrade,
        // The same kind as SERVICE, under the name the mediator (020) reads.
        Service = SERVICE
    };

    /// <summary>
    /// The values match HTTP status codes 200, 401, 500 and 501; 0 is not a named member.
    /// </summary>
    [DataContract]
    public enum TranslatorServiceReturnCode
    {
        [EnumMember]
        Success = 200,
        [EnumMember]
        CiscoAuthenticationFailed = 401,
        [EnumMember]
        GeneralServerError = 500,
        [EnumMember]
        CiscoServiceUnavailable = 501
    }

    /// <summary>
    /// Default is 0 and the members after it count up from there, so None is 3 and is a different
    /// value from Default.
    /// </summary>
    [DataContract]
    public enum TranslateFailureReason
    {
        [EnumMember]
        Default = 0,
        [EnumMember]
        PLViolated,
        [EnumMember]
        XAASViolated,
        [EnumMember]
        None,
        [EnumMember]
        InvalidItem,
        [EnumMember]
        InvalidItemXAAS,
        [EnumMember]
        DynamicXAASRequired,
        [EnumMember]
        PartNumberNotFound
    }

    [DataContract]
    public enum InfoSourceEnum
    {
        [EnumMember(Value="UNKNOWN")]
        UNKNOWN = 0,
        [EnumMember(Value = "CORE")]
        CORE = 1,
        [EnumMember(Value = "VCS_INTERNAL")]
        VCS_INTERNAL = 2,
        [EnumMember(Value = "VCS_EXTERNAL")]
        VCS_EXTERNAL = 3
    }

};
