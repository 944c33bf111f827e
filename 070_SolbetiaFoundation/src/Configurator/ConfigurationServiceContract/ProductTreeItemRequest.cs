/*
 * Starts a configuration from an existing product tree together with a list of connected links.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class ProductTreeItemRequest : InitialConfigurationRequest
    {
        [DataMember]
        public ProductTreeItem ProductTree { get; set; }

        [DataMember]
        public List<NLink> ConnectedLinks { get; set; }
    }
}
