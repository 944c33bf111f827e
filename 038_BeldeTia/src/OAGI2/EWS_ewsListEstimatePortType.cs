#pragma warning disable 1591

namespace BeldeTia.OAGI2 {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.openapplications.org/oagis/10", ConfigurationName="OAGI2.EWS_ewsListEstimatePortType")]
    public interface EWS_ewsListEstimatePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.Fault1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.Envelope1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.Fault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.Envelope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.ItemIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.LineIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.PartyIdentificationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.DocumentIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.TextType_62S0B4))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.IdentificationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.VerbType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.RecordFieldValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.QuantityType_201330))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.NameType_02FC2Z))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.CodeType_1DEB05))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.AmountType_0723C8))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.OpenUserAreaType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.IDType_D995CD))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.ApplicationAreaBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI2.BusinessObjectDocumentType))]
        ewsListEstimateResponse ewsListEstimate(ewsListEstimateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:pushB2BAction", ReplyAction="*")]
        System.IAsyncResult BeginewsListEstimate(ewsListEstimateRequest request, System.AsyncCallback callback, object asyncState);
        
        ewsListEstimateResponse EndewsListEstimate(System.IAsyncResult result);
    }
}

#pragma warning restore 1591
