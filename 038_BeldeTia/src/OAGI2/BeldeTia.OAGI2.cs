namespace BeldeTia.OAGI2 {
    #pragma warning disable 1591
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.openapplications.org/oagis/10", ConfigurationName="OAGI2.EWS_ewsCreateEstimatePortType")]
    public interface EWS_ewsCreateEstimatePortType {
        
        // CODEGEN: Generating message contract since member EWS is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ItemIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LineIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PartyIdentificationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TextType_62S0B4))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IdentificationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerbType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecordFieldValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuantityType_201330))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameType_02FC2Z))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CodeType_1DEB05))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountType_0723C8))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OpenUserAreaType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IDType_D995CD))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApplicationAreaBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessObjectDocumentType))]
        ewsCreateEstimateResponse ewsCreateEstimate(ewsCreateEstimateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult BeginewsCreateEstimate(ewsCreateEstimateRequest request, System.AsyncCallback callback, object asyncState);
        
        ewsCreateEstimateResponse EndewsCreateEstimate(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.openapplications.org/oagis/10", ConfigurationName="OAGI2.EWS_ewsCopyEstimatePortType")]
    public interface EWS_ewsCopyEstimatePortType {
        
        // CODEGEN: Generating message contract since member EWS is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ItemIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LineIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PartyIdentificationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TextType_62S0B4))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IdentificationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerbType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecordFieldValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuantityType_201330))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameType_02FC2Z))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CodeType_1DEB05))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountType_0723C8))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OpenUserAreaType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IDType_D995CD))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApplicationAreaBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessObjectDocumentType))]
        ewsCopyEstimateResponse ewsCopyEstimate(ewsCopyEstimateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult BeginewsCopyEstimate(ewsCopyEstimateRequest request, System.AsyncCallback callback, object asyncState);
        
        ewsCopyEstimateResponse EndewsCopyEstimate(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.openapplications.org/oagis/10", ConfigurationName="OAGI2.EWS_ewsAcquireEstimatePortType")]
    public interface EWS_ewsAcquireEstimatePortType {
        
        // CODEGEN: Generating message contract since member EWS is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ItemIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LineIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PartyIdentificationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TextType_62S0B4))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IdentificationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerbType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecordFieldValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuantityType_201330))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameType_02FC2Z))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CodeType_1DEB05))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AmountType_0723C8))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OpenUserAreaType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IDType_D995CD))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApplicationAreaBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fault1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Envelope1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BusinessObjectDocumentType))]
        ewsAcquireEstimateResponse ewsAcquireEstimate(ewsAcquireEstimateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult BeginewsAcquireEstimate(ewsAcquireEstimateRequest request, System.AsyncCallback callback, object asyncState);
        
        ewsAcquireEstimateResponse EndewsAcquireEstimate(System.IAsyncResult result);
    }

    #pragma warning restore 1591
}
