/*
 * Product catalogue contracts: a family groups products under a name, description, category and
 * two links. Each product carries a catalogue number, a description and a unit price.
 */
namespace Solbetia.Foundation.Infra.Contracts
{ 
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class Product
    {
        [DataMember]
        public string CatalogNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Stored as a double, unlike the decimal used by PriceValue.
        /// </summary>
        [DataMember]
        public double UnitPrice { get; set; }
    }

    [DataContract]
    public class ProductFamily
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public string ImageURL { get; set; }

        [DataMember]
        public List<Product> Products { get; set; }

    }
}
