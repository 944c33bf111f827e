using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;

#pragma warning disable 1591

namespace BeldeTia.CatalogAPI.Request
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AllExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogLineExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemPriceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderReferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SemanticClassificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LotExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrademarkExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarmonizedTariffExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExportControlExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackagingExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemIdentificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogHeaderExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpecificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsageExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormattedAddressUseExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoordinateExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationSchemeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationDetailsExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PropertyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectiveValueListExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApplicationAreaExtensionType))]
    public partial class OpenUserAreaType {
        
        private AnyUserAreaType anyExtensionField;
        
        private OpenAmountType[] amountField;
        
        private OpenCodeType[] codeField;
        
        private OpenDateTimeType[] dateTimeField;
        
        private OpenIDType[] idField;
        
        private OpenIndicatorType[] indicatorField;
        
        private OpenMeasureType[] measureField;
        
        private OpenNameType[] nameField;
        
        private OpenNumberType[] numberField;
        
        private OpenQuantityType[] quantityField;
        
        private OpenTextType[] textField;
        
        private OpenTimeType[] timeField;
        
        private OpenFieldValueType[] valueTextField;
        
        private string typeCodeField;
        
        private string actionCodeField;
        
        private string sequenceNumberField;

        public AnyUserAreaType AnyExtension {
            get {
                return this.anyExtensionField;
            }
            set {
                this.anyExtensionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public OpenAmountType[] Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Code")]
        public OpenCodeType[] Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DateTime")]
        public OpenDateTimeType[] DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Indicator")]
        public OpenIndicatorType[] Indicator {
            get {
                return this.indicatorField;
            }
            set {
                this.indicatorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Measure")]
        public OpenMeasureType[] Measure {
            get {
                return this.measureField;
            }
            set {
                this.measureField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public OpenNameType[] Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Number")]
        public OpenNumberType[] Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public OpenQuantityType[] Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Text")]
        public OpenTextType[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Time")]
        public OpenTimeType[] Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ValueText")]
        public OpenFieldValueType[] ValueText {
            get {
                return this.valueTextField;
            }
            set {
                this.valueTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string typeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string actionCode {
            get {
                return this.actionCodeField;
            }
            set {
                this.actionCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string sequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }
    }
}
#pragma warning restore 1591
