// Message contracts and completed-event arguments of the OAGI2 service operations, missing
// beside their clients; written as the generated reference declares them (ebMS Messaging
// header, one OAGIS body part).
namespace BeldeTia.OAGI2 {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsAcquireEstimateRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public ProcessQuoteType ProcessQuote;

        public ewsAcquireEstimateRequest() {
        }

        public ewsAcquireEstimateRequest(Messaging Messaging, ProcessQuoteType ProcessQuote) {
            this.Messaging = Messaging;
            this.ProcessQuote = ProcessQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsAcquireEstimateResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public AcknowledgeQuoteType AcknowledgeQuote;

        public ewsAcquireEstimateResponse() {
        }

        public ewsAcquireEstimateResponse(Messaging Messaging, AcknowledgeQuoteType AcknowledgeQuote) {
            this.Messaging = Messaging;
            this.AcknowledgeQuote = AcknowledgeQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ewsAcquireEstimateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public ewsAcquireEstimateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeQuoteType AcknowledgeQuote {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeQuoteType)(this.results[0]));
            }
        }

        public Messaging Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Messaging)(this.results[1]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsCopyEstimateRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public ProcessQuoteType ProcessQuote;

        public ewsCopyEstimateRequest() {
        }

        public ewsCopyEstimateRequest(Messaging Messaging, ProcessQuoteType ProcessQuote) {
            this.Messaging = Messaging;
            this.ProcessQuote = ProcessQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsCopyEstimateResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public AcknowledgeQuoteType AcknowledgeQuote;

        public ewsCopyEstimateResponse() {
        }

        public ewsCopyEstimateResponse(Messaging Messaging, AcknowledgeQuoteType AcknowledgeQuote) {
            this.Messaging = Messaging;
            this.AcknowledgeQuote = AcknowledgeQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ewsCopyEstimateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public ewsCopyEstimateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeQuoteType AcknowledgeQuote {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeQuoteType)(this.results[0]));
            }
        }

        public Messaging Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Messaging)(this.results[1]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsCreateEstimateRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public ProcessQuoteType ProcessQuote;

        public ewsCreateEstimateRequest() {
        }

        public ewsCreateEstimateRequest(Messaging Messaging, ProcessQuoteType ProcessQuote) {
            this.Messaging = Messaging;
            this.ProcessQuote = ProcessQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsCreateEstimateResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public AcknowledgeQuoteType AcknowledgeQuote;

        public ewsCreateEstimateResponse() {
        }

        public ewsCreateEstimateResponse(Messaging Messaging, AcknowledgeQuoteType AcknowledgeQuote) {
            this.Messaging = Messaging;
            this.AcknowledgeQuote = AcknowledgeQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ewsCreateEstimateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public ewsCreateEstimateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeQuoteType AcknowledgeQuote {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeQuoteType)(this.results[0]));
            }
        }

        public Messaging Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Messaging)(this.results[1]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsDeleteEstimateRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public ProcessQuoteType ProcessQuote;

        public ewsDeleteEstimateRequest() {
        }

        public ewsDeleteEstimateRequest(Messaging Messaging, ProcessQuoteType ProcessQuote) {
            this.Messaging = Messaging;
            this.ProcessQuote = ProcessQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsDeleteEstimateResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public AcknowledgeQuoteType AcknowledgeQuote;

        public ewsDeleteEstimateResponse() {
        }

        public ewsDeleteEstimateResponse(Messaging Messaging, AcknowledgeQuoteType AcknowledgeQuote) {
            this.Messaging = Messaging;
            this.AcknowledgeQuote = AcknowledgeQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ewsDeleteEstimateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public ewsDeleteEstimateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeQuoteType AcknowledgeQuote {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeQuoteType)(this.results[0]));
            }
        }

        public Messaging Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Messaging)(this.results[1]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsListEstimateRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public GetQuoteType GetQuote;

        public ewsListEstimateRequest() {
        }

        public ewsListEstimateRequest(Messaging Messaging, GetQuoteType GetQuote) {
            this.Messaging = Messaging;
            this.GetQuote = GetQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsListEstimateResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public ShowQuoteType ShowQuote;

        public ewsListEstimateResponse() {
        }

        public ewsListEstimateResponse(Messaging Messaging, ShowQuoteType ShowQuote) {
            this.Messaging = Messaging;
            this.ShowQuote = ShowQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ewsListEstimateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public ewsListEstimateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ShowQuoteType ShowQuote {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ShowQuoteType)(this.results[0]));
            }
        }

        public Messaging Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Messaging)(this.results[1]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsShareEstimateRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public ProcessQuoteType ProcessQuote;

        public ewsShareEstimateRequest() {
        }

        public ewsShareEstimateRequest(Messaging Messaging, ProcessQuoteType ProcessQuote) {
            this.Messaging = Messaging;
            this.ProcessQuote = ProcessQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsShareEstimateResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public AcknowledgeQuoteType AcknowledgeQuote;

        public ewsShareEstimateResponse() {
        }

        public ewsShareEstimateResponse(Messaging Messaging, AcknowledgeQuoteType AcknowledgeQuote) {
            this.Messaging = Messaging;
            this.AcknowledgeQuote = AcknowledgeQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ewsShareEstimateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public ewsShareEstimateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeQuoteType AcknowledgeQuote {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeQuoteType)(this.results[0]));
            }
        }

        public Messaging Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Messaging)(this.results[1]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsUpdateEstimateRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public ProcessQuoteType ProcessQuote;

        public ewsUpdateEstimateRequest() {
        }

        public ewsUpdateEstimateRequest(Messaging Messaging, ProcessQuoteType ProcessQuote) {
            this.Messaging = Messaging;
            this.ProcessQuote = ProcessQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ewsUpdateEstimateResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/10", Order=0)]
        public AcknowledgeQuoteType AcknowledgeQuote;

        public ewsUpdateEstimateResponse() {
        }

        public ewsUpdateEstimateResponse(Messaging Messaging, AcknowledgeQuoteType AcknowledgeQuote) {
            this.Messaging = Messaging;
            this.AcknowledgeQuote = AcknowledgeQuote;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ewsUpdateEstimateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public ewsUpdateEstimateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeQuoteType AcknowledgeQuote {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeQuoteType)(this.results[0]));
            }
        }

        public Messaging Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Messaging)(this.results[1]));
            }
        }
    }

}
