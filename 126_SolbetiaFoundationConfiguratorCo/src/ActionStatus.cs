/*
 * Declares whether an action was applied or only suggested, serializable by data contract.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public enum ActionStatus
    {
        [EnumMemberAttribute]
        AppliedAction = 0,
        [EnumMemberAttribute]
        SuggestedAction = 1
    }
}
