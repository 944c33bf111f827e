// Client of the FNService_2_0 service, written as svcutil writes it from the contract and its
// messages (the generated file was missing).
namespace Solbetia.PartnerServices.CDS.ServiceAgent.FNService_2_0 {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class FNService_2_0Client : System.ServiceModel.ClientBase<FNService_2_0>, FNService_2_0 {

        public FNService_2_0Client() {
        }

        public FNService_2_0Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFN_2_0Response FNService_2_0.getFN_2_0(getFN_2_0Request request) {
            return base.Channel.getFN_2_0(request);
        }

        public FN[] getFN_2_0(string transactionId, string[] partyReferenceIds) {
            getFN_2_0Request inValue = new getFN_2_0Request();
            inValue.transactionId = transactionId;
            inValue.partyReferenceIds = partyReferenceIds;
            getFN_2_0Response retVal = ((FNService_2_0)(this)).getFN_2_0(inValue);
            return retVal.getFNReturn;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFNDetails_2_0Response FNService_2_0.getFNDetails_2_0(getFNDetails_2_0Request request) {
            return base.Channel.getFNDetails_2_0(request);
        }

        public FNDetails[] getFNDetails_2_0(string[] fnIds) {
            getFNDetails_2_0Request inValue = new getFNDetails_2_0Request();
            inValue.fnIds = fnIds;
            getFNDetails_2_0Response retVal = ((FNService_2_0)(this)).getFNDetails_2_0(inValue);
            return retVal.getFNDetailsReturn;
        }
    }

    #pragma warning restore 1591
}
