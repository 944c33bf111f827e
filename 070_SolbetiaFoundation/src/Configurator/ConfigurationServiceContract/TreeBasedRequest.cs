/*
 * Starts a configuration from a consolidated tree, which may also be a UnifiedTreeItem, with a
 * flag marking whether it is new.
 */
using System.Runtime.Serialization;
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class TreeBasedRequest : InitialConfigurationRequest
    {
        [DataMember]
        public ConsolidatedTreeItem Source { get; set; }
		[DataMember]
        public bool IsNewConfiguration { get; set; }
    }
}
