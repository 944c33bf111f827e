/*
 * Defines the common request for starting a configuration: tree type, price list, country, display
 * and validation switches, skip-rule handling and optional price lists. The product-ID,
 * product-name, product-tree, token, XML and tree-based requests all derive from it and add only
 * their source of the product.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class InitialConfigurationRequest : BasicRequest
    {

        [DataMember]
        public ConfigurationTreeType RequestType { get; set; }

        [DataMember]
        public int PriceListID { get; set; }
        [DataMember]
        public String CountryCode { get; set; }
        [DataMember]
        public String STK { get; set; }

        [DataMember]
        public Boolean IsNreMode { get; set; }

        [DataMember]
        public Boolean UseErrorPrevention { get; set; }
        /// <summary>
        /// A public field rather than a property; DataMember serializes fields as well, so it
        /// travels on the wire like the rest.
        /// </summary>
        [DataMember]
        public Boolean UseNreLibLightDevice;
        
        [DataMember]
        public TreeDisplayMode DisplayMode { get; set; }

        [DataMember]
        public bool PerformValidation { get; set; }

        [DataMember]
        public SkipRules HandleSkipRules { get; set; }

        [DataMember]
        public Boolean ShowInvalidOptions { get; set; }

        /// <summary>
        /// Sits alongside the single PriceListID; this contract does not say which one wins when
        /// both are set.
        /// </summary>
        [DataMember]
        public List<NVendorPriceList> PriceLists { get; set; }

        [DataMember]
        public Boolean AvoidEOL { get; set; }
        [DataMember]
        public Boolean CreateExtendedGroups { get; set; }
        [DataMember]
        public AutoprovisionInfoType AutoprovisionInfo { get; set; }
        [DataMember]
        public Boolean IsGuided { get; set; }
        [DataMember]
        public List<string> AttributeList { get; set; }
    }
}
