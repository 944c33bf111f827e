/*
 * Lists where a component came from: system, user or provisioning, serializable by data contract.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public enum ComponentSource
    {
        [EnumMemberAttribute]
        System,
        [EnumMemberAttribute]
        User,
        [EnumMemberAttribute]
        Provisioning
    }
}
