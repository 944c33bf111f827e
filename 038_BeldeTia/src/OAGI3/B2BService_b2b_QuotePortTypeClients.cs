// Clients and message contracts of the CCW quote services (list and acquire), missing beside
// their service contracts; written as the generated reference declares the other ports'.
namespace BeldeTia.OAGI3 {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class Mesha_ListQuoteProxy_HRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=0)]
        public GetQuoteType GetQuote;

        public Mesha_ListQuoteProxy_HRequest() {
        }

        public Mesha_ListQuoteProxy_HRequest(Messaging Messaging, GetQuoteType GetQuote) {
            this.Messaging = Messaging;
            this.GetQuote = GetQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class Mesha_ListQuoteProxy_HResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=0)]
        public ShowQuoteType ShowQuote;

        public Mesha_ListQuoteProxy_HResponse() {
        }

        public Mesha_ListQuoteProxy_HResponse(Messaging Messaging, ShowQuoteType ShowQuote) {
            this.Messaging = Messaging;
            this.ShowQuote = ShowQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class B2BService_b2b_ListQuotePortTypeClient : System.ServiceModel.ClientBase<B2BService_b2b_ListQuotePortType>, B2BService_b2b_ListQuotePortType {

        public B2BService_b2b_ListQuotePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mesha_ListQuoteProxy_HResponse B2BService_b2b_ListQuotePortType.Mesha_ListQuoteProxy_H(Mesha_ListQuoteProxy_HRequest request) {
            return base.Channel.Mesha_ListQuoteProxy_H(request);
        }

        public ShowQuoteType Mesha_ListQuoteProxy_H(ref Messaging Messaging, GetQuoteType GetQuote) {
            Mesha_ListQuoteProxy_HRequest inValue = new Mesha_ListQuoteProxy_HRequest(Messaging, GetQuote);
            Mesha_ListQuoteProxy_HResponse retVal = ((B2BService_b2b_ListQuotePortType)(this)).Mesha_ListQuoteProxy_H(inValue);
            Messaging = retVal.Messaging;
            return retVal.ShowQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class B2BService_b2b_AcquireQuotePortTypeClient : System.ServiceModel.ClientBase<B2BService_b2b_AcquireQuotePortType>, B2BService_b2b_AcquireQuotePortType {

        public B2BService_b2b_AcquireQuotePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mesha_ListQuoteProxy_HResponse B2BService_b2b_AcquireQuotePortType.Mesha_AcquireQuoteProxy_H(Mesha_ListQuoteProxy_HRequest request) {
            return base.Channel.Mesha_AcquireQuoteProxy_H(request);
        }

        public ShowQuoteType Mesha_AcquireQuoteProxy_H(ref Messaging Messaging, GetQuoteType GetQuote) {
            Mesha_ListQuoteProxy_HRequest inValue = new Mesha_ListQuoteProxy_HRequest(Messaging, GetQuote);
            Mesha_ListQuoteProxy_HResponse retVal = ((B2BService_b2b_AcquireQuotePortType)(this)).Mesha_AcquireQuoteProxy_H(inValue);
            Messaging = retVal.Messaging;
            return retVal.ShowQuote;
        }
    }
}
