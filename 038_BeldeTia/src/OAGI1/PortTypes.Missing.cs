// Service contracts of two CCW configuration-set ports, missing beside their clients
// (GeneratedFile.cs, CCWService_v34.cs); written as the generated reference declares the other ports.
namespace BeldeTia.OAGI1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:cisco:b2bngc:services:1.0", ConfigurationName="OAGI1.B2BNGCService_b2b_config_createConfigurationsetPortType")]
    public interface B2BNGCService_b2b_config_createConfigurationsetPortType {
        
        // CODEGEN: Generating message contract since member b2bngc is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        b2bngcCreateConfigsetResponse b2bngcCreateConfigset(b2bngcCreateConfigsetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult Beginb2bngcCreateConfigset(b2bngcCreateConfigsetRequest request, System.AsyncCallback callback, object asyncState);
        
        b2bngcCreateConfigsetResponse Endb2bngcCreateConfigset(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:cisco:b2bngc:services:1.0", ConfigurationName="OAGI1.B2BNGCService_b2b_config_copyConfigsetPortType")]
    public interface B2BNGCService_b2b_config_copyConfigsetPortType {
        
        // CODEGEN: Generating message contract since member b2bngc is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        b2bngcCopyConfigsetResponse b2bngcCopyConfigset(b2bngcCopyConfigsetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:pushB2BAction", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult Beginb2bngcCopyConfigset(b2bngcCopyConfigsetRequest request, System.AsyncCallback callback, object asyncState);
        
        b2bngcCopyConfigsetResponse Endb2bngcCopyConfigset(System.IAsyncResult result);
    }
}
