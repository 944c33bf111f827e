using System;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Response
{
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogLineType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public partial class CatalogLineBaseType : LineBaseType
    {
        private ItemType itemField;

        private SemanticClassificationType commodityClassificationField;

        private UOMCodeType uOMCodeField;

        private SupplierPartyType[] supplierPartyField;

        private PartyType[] partyField;

        private ItemPriceType[] itemPriceField;

        private OpenQuantityType[] quantityField;

        /// <remarks/>
        public ItemType Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        public SemanticClassificationType CommodityClassification
        {
            get
            {
                return this.commodityClassificationField;
            }
            set
            {
                this.commodityClassificationField = value;
            }
        }

        /// <remarks/>
        public UOMCodeType UOMCode
        {
            get
            {
                return this.uOMCodeField;
            }
            set
            {
                this.uOMCodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SupplierParty")]
        public SupplierPartyType[] SupplierParty
        {
            get
            {
                return this.supplierPartyField;
            }
            set
            {
                this.supplierPartyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Party")]
        public PartyType[] Party
        {
            get
            {
                return this.partyField;
            }
            set
            {
                this.partyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemPrice")]
        public ItemPriceType[] ItemPrice
        {
            get
            {
                return this.itemPriceField;
            }
            set
            {
                this.itemPriceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public OpenQuantityType[] Quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }
    }
}
