// Message contracts of the PartyRegistrationService_2_0 service, written as svcutil writes them from the client's
// convenience methods (the generated file was missing).
namespace Solbetia.PartnerServices.CDS.ServiceAgent.PartyRegistrationService_2_0 {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCustomerNamesResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getCustomerNames_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public CustomerResponse getCustomerNamesReturn;
        public getCustomerNames_2_0Response() {
        }
        public getCustomerNames_2_0Response(CustomerResponse getCustomerNamesReturn) {
            this.getCustomerNamesReturn = getCustomerNamesReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMyRegistrations", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getMyRegistrations_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string partnerCCOID;
        public getMyRegistrations_2_0Request() {
        }
        public getMyRegistrations_2_0Request(string partnerCCOID) {
            this.partnerCCOID = partnerCCOID;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="registerPartyResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class registerParty_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string registerPartyReturn;
        public registerParty_2_0Response() {
        }
        public registerParty_2_0Response(string registerPartyReturn) {
            this.registerPartyReturn = registerPartyReturn;
        }
    }
    #pragma warning restore 1591
}
