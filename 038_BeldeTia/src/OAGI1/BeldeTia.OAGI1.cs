namespace BeldeTia.OAGI1 {
    #pragma warning disable 1591
    


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum CompressedPayLoadCompression {
        
        GZIP,
        
        ZIP,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum CompressedPayLoadEncoding {
        
        base64,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum ServiceProductNumberType {
        
        text,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum ServiceProductFamilyType {
        
        text,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum ServiceAvailableType {
        
        text,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum ErrorCodeType {
        
        text,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum IntendedUseType {
        
        text,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum MinimumLeadTimeUnit {
        
        Days,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum MaximumLeadTimeUnit {
        
        Days,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum ProductLineItemTypeServiceQuantityUnit {
        
        EACH,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2bngc:services:lbres:1.0")]
    public enum ListPriceCurrency {
        
        USD,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2bngc:services:lbres:1.0")]
    public enum CLASSMultipleSelectionAllowed {
        
        no,
        
        yes,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    public enum ProductType {
        
        BUNDLE,
        
        ATO,
        
        SPARE,
        
        SERVICE,
        
        SUBSCRIPTION,
        
        UserPicked,
        
        Included,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:lbres:1.0")]
    public enum isBundle {
        
        Y,
        
        N,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:lbreq:1.0")]
    public enum directive {
        
        INIT_CONTEXT,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="directive", Namespace="urn:cisco:b2bngc:services:lbres:1.0")]
    public enum directive1 {
        
        INIT_CONTEXT,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        Duration,
        
        EndDateTime,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2bngc:services:lbreq:1.0")]
    public enum compressionAlgorithm {
        
        ZIP,
        
        GZIP,
        
        None,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:lbreq:1.0")]
    public enum includePath {
        
        Yes,
        
        No,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:cisco:b2bngc:services:1.0", ConfigurationName="OAGI1.B2BNGCService_b2b_config_validateConfigurationPortType")]
    public interface B2BNGCService_b2b_config_validateConfigurationPortType {
        
        // CODEGEN: Generating message contract since member b2bngc is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessObjectDocumentType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IdentifierType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentIDType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PartyBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CodeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TextType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusBasisType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentReferenceBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerbType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HeaderType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ItemBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ClassificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PreferenceABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PricingInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountPerQuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConfigurationLineBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SeparatedDateTimeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CiscoListBOMRequestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CiscoListBOMResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PayLoadRes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PayLoadResWithoutLineItem))]
        b2bngcValidateConfigurationResponse b2bngcValidateConfiguration(b2bngcValidateConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult Beginb2bngcValidateConfiguration(b2bngcValidateConfigurationRequest request, System.AsyncCallback callback, object asyncState);
        
        b2bngcValidateConfigurationResponse Endb2bngcValidateConfiguration(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:cisco:b2bngc:services:1.0", ConfigurationName="OAGI1.B2BNGCService_b2b_config_shareConfigsetPortType")]
    public interface B2BNGCService_b2b_config_shareConfigsetPortType {
        
        // CODEGEN: Generating message contract since member b2bngc is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessObjectDocumentType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IdentifierType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentIDType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PartyBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CodeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TextType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusBasisType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentReferenceBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerbType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HeaderType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ItemBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ClassificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PreferenceABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PricingInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountPerQuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConfigurationLineBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SeparatedDateTimeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CiscoListBOMRequestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CiscoListBOMResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PayLoadRes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PayLoadResWithoutLineItem))]
        b2bngcShareConfigsetResponse b2bngcShareConfigset(b2bngcShareConfigsetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult Beginb2bngcShareConfigset(b2bngcShareConfigsetRequest request, System.AsyncCallback callback, object asyncState);
        
        b2bngcShareConfigsetResponse Endb2bngcShareConfigset(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:cisco:b2bngc:services:1.0", ConfigurationName="OAGI1.B2BNGCService_b2b_config_updateConfigurationsetPortType")]
    public interface B2BNGCService_b2b_config_updateConfigurationsetPortType {
        
        // CODEGEN: Generating message contract since member b2bngc is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessObjectDocumentType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IdentifierType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentIDType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PartyBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CodeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TextType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusBasisType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentReferenceBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerbType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HeaderType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ItemBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ClassificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PreferenceABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PricingInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountPerQuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConfigurationLineBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SeparatedDateTimeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CiscoListBOMRequestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CiscoListBOMResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PayLoadRes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PayLoadResWithoutLineItem))]
        b2bngcUpdateConfigsetResponse b2bngcUpdateConfigset(b2bngcUpdateConfigsetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult Beginb2bngcUpdateConfigset(b2bngcUpdateConfigsetRequest request, System.AsyncCallback callback, object asyncState);
        
        b2bngcUpdateConfigsetResponse Endb2bngcUpdateConfigset(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:cisco:b2bngc:services:1.0", ConfigurationName="OAGI1.B2BNGCService_b2b_config_userProfilePortType")]
    public interface B2BNGCService_b2b_config_userProfilePortType {
        
        // CODEGEN: Generating message contract since member b2bngc is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessObjectDocumentType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IdentifierType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentIDType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PartyBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CodeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TextType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StatusBasisType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentReferenceBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerbType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HeaderType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ItemBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ClassificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PreferenceABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PricingInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountPerQuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConfigurationLineBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SeparatedDateTimeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CiscoListBOMRequestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CiscoListBOMResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PayLoadRes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PayLoadResWithoutLineItem))]
        b2bngcUserProfileResponse b2bngcUserProfile(b2bngcUserProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult Beginb2bngcUserProfile(b2bngcUserProfileRequest request, System.AsyncCallback callback, object asyncState);
        
        b2bngcUserProfileResponse Endb2bngcUserProfile(System.IAsyncResult result);
    }

    #pragma warning restore 1591
}
