/*
 * Pairs a product tree item with its configuration messages and a validity flag.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    [DataContract]
    public class ValidateResponseNode
    {
        /// <summary>
        /// ProductTree and Messages are public fields, not properties; DataMember serializes them
        /// all the same.
        /// </summary>
        [DataMember]
        public ProductTreeItem ProductTree;
        
        [DataMember]
        public List<ConfigurationMessage> Messages;

        [DataMember]
        public bool IsValid { get; set; }
    }
}
