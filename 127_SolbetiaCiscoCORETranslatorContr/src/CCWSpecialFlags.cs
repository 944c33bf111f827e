/*
 * A set of four boolean flags sent as a data contract, shared by ConfigTreeItem, ConfigCoreItem
 * and CCWLocationKey; each flag is false unless set.
 */
using System.Runtime.Serialization;


namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    public class CCWSpecialFlags
    {
        [DataMember]
        public bool HasRedundancy { get; set; }
        [DataMember]
        public bool Redundant { get; set; }
        [DataMember]
        public bool IsMainRedundant { get; set; }
        [DataMember]
        public bool Defaulted { get; set; }
    }
}
