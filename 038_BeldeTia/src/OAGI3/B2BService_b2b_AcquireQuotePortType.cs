#pragma warning disable 1591

namespace BeldeTia.OAGI3 {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.openapplications.org/oagis/9", ConfigurationName="OAGI3.B2BService_b2b_AcquireQuotePortType")]
    public interface B2BService_b2b_AcquireQuotePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.ResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.SeparatedDateTimeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.AmountPerQuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.QuantityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.ClassificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.ItemBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.LineType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.AllowanceChargeABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.TermABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.AmountType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.HeaderType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.VerbType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.ContactABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.AddressBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.LocationABIEType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.PartyBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.StatusBasisType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.DocumentReferenceBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.TextType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.NameType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.CodeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.IdentifierType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BeldeTia.OAGI3.BusinessObjectDocumentType))]
        Mesha_ListQuoteProxy_HResponse Mesha_AcquireQuoteProxy_H(Mesha_ListQuoteProxy_HRequest request);
    }
}

#pragma warning restore 1591
