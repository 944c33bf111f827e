/*
 * CCWLocationKey locates an item by container path and config path together with its flags.
 * ServiceItemNode extends it with the list of services at that location. KnownType on the base
 * lets a node be sent wherever a key is declared, as in the response's unmatched-items list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    [KnownType(typeof(ServiceItemNode))]
    public class CCWLocationKey
    {
        [DataMember]
        public string ContainerPath { get; set; }
        [DataMember]
        public string ConfigPath { get; set; }

        [DataMember]
        public CCWSpecialFlags CCWFlags { get; set; }
        
    }

    [DataContract]
    public class ServiceItemNode : CCWLocationKey
    {
        [DataMember]
        public LinkedList<ServiceItem> ServiceList { get; set; }
    }
}
