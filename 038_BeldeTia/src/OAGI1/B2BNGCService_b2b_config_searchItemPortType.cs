namespace BeldeTia.OAGI1
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:cisco:b2bngc:services:1.0", ConfigurationName="OAGI1.B2BNGCService_b2b_config_searchItemPortType")]
    public interface B2BNGCService_b2b_config_searchItemPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.PayLoadResWithoutLineItem))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.PayLoadRes))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.CiscoListBOMResponseType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.CiscoListBOMRequestType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.SeparatedDateTimeType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.Fault1))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.Envelope1))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.Fault))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.Envelope))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.ConfigurationLineBaseType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.AmountType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.AmountPerQuantityType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.PricingInformationType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.QuantityType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.TimePeriodABIEType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.PreferenceABIEType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.ClassificationBaseType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.ItemBaseType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.HeaderType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.VerbType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.DocumentReferenceBaseType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.StatusBasisType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.TextType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.AddressBaseType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.CodeType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.PartyBaseType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.NameType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.DocumentIDType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.IdentifierType))]
        [System.ServiceModel.ServiceKnownType(typeof(BeldeTia.OAGI1.BusinessObjectDocumentType))]
        BeldeTia.OAGI1.b2bngcSearchItemResponse b2bngcSearchItem(BeldeTia.OAGI1.b2bngcSearchItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:pushB2BAction", ReplyAction="*")]
        System.IAsyncResult Beginb2bngcSearchItem(BeldeTia.OAGI1.b2bngcSearchItemRequest request, System.AsyncCallback callback, object asyncState);
        
        BeldeTia.OAGI1.b2bngcSearchItemResponse Endb2bngcSearchItem(System.IAsyncResult result);
    }
}
