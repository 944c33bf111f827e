/*
 * Extends NObject with a set of locations; ProductTreeItem builds on this class.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;

    [DataContract]
    public class NExtendedObject : NObject
    {
        [DataMember]
        public NLocationSet Locations { get; set; }
    }
}
