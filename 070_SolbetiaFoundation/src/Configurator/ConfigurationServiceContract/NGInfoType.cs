/*
 * A serializable pair of strings, one for a product type and one for a category.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;

    [DataContract]
    public class NGInfoType
    {
        [DataMember]
        public string NGProductType { get; set; }

        [DataMember]
        public string NGCategory { get; set; }
    }
}
