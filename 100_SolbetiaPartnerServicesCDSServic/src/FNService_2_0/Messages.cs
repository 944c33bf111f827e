// Message contracts of the field-notice service, written as svcutil writes them (the generated
// file was missing), after the PSIRT service's.
namespace Solbetia.PartnerServices.CDS.ServiceAgent.FNService_2_0 {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getFN", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getFN_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string transactionId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("partyReferenceIds")]
        public string[] partyReferenceIds;
        public getFN_2_0Request() {
        }
        public getFN_2_0Request(string transactionId, string[] partyReferenceIds) {
            this.transactionId = transactionId;
            this.partyReferenceIds = partyReferenceIds;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getFNResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getFN_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getFNReturn")]
        public FN[] getFNReturn;
        public getFN_2_0Response() {
        }
        public getFN_2_0Response(FN[] getFNReturn) {
            this.getFNReturn = getFNReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getFNDetails", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getFNDetails_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("fnIds")]
        public string[] fnIds;
        public getFNDetails_2_0Request() {
        }
        public getFNDetails_2_0Request(string[] fnIds) {
            this.fnIds = fnIds;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getFNDetailsResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getFNDetails_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getFNDetailsReturn")]
        public FNDetails[] getFNDetailsReturn;
        public getFNDetails_2_0Response() {
        }
        public getFNDetails_2_0Response(FNDetails[] getFNDetailsReturn) {
            this.getFNDetailsReturn = getFNDetailsReturn;
        }
    }
    #pragma warning restore 1591
}
