/*
 * Adds a tree shape to ConfigCoreItem: each node keeps an ordered list of child nodes of the same
 * type, plus the ShouldBeSplited and HandleAsLeaf flags, both set false by the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    public class ConfigCoreItemHierarchical : ConfigCoreItem
    {

        public ConfigCoreItemHierarchical() : base()
        {
            ShouldBeSplited = false;
            HandleAsLeaf = false;
        }

        [DataMember]
        public LinkedList<ConfigCoreItemHierarchical> ChildrenList { get; set; }
        [DataMember]
        public bool ShouldBeSplited { get; set; }
        [DataMember]
        public bool HandleAsLeaf { get; set; }
    }
}
