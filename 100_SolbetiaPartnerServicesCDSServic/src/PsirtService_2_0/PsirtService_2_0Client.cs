// Client of the PsirtService_2_0 service, written as svcutil writes it from the contract and its
// messages (the generated file was missing).
namespace Solbetia.PartnerServices.CDS.ServiceAgent.PsirtService_2_0 {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PsirtService_2_0Client : System.ServiceModel.ClientBase<PsirtService_2_0>, PsirtService_2_0 {

        public PsirtService_2_0Client() {
        }

        public PsirtService_2_0Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPSIRT_2_0Response PsirtService_2_0.getPSIRT_2_0(getPSIRT_2_0Request request) {
            return base.Channel.getPSIRT_2_0(request);
        }

        public PSIRT[] getPSIRT_2_0(string transactionId, string[] partyReferenceIds) {
            getPSIRT_2_0Request inValue = new getPSIRT_2_0Request();
            inValue.transactionId = transactionId;
            inValue.partyReferenceIds = partyReferenceIds;
            getPSIRT_2_0Response retVal = ((PsirtService_2_0)(this)).getPSIRT_2_0(inValue);
            return retVal.getPSIRTReturn;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPSIRTDetails_2_0Response PsirtService_2_0.getPSIRTDetails_2_0(getPSIRTDetails_2_0Request request) {
            return base.Channel.getPSIRTDetails_2_0(request);
        }

        public PSIRTDetails[] getPSIRTDetails_2_0(string[] psirtIds) {
            getPSIRTDetails_2_0Request inValue = new getPSIRTDetails_2_0Request();
            inValue.psirtIds = psirtIds;
            getPSIRTDetails_2_0Response retVal = ((PsirtService_2_0)(this)).getPSIRTDetails_2_0(inValue);
            return retVal.getPSIRTDetailsReturn;
        }
    }

    #pragma warning restore 1591
}
