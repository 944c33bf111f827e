// Message contracts and completed-event arguments of the OAGI1 service operations, missing
// beside their clients; written as the generated reference declares them (ebMS Messaging
// header, one OAGIS body part).
namespace BeldeTia.OAGI1 {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcCopyConfigsetRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ProcessConfigurationType ProcessConfiguration;

        public b2bngcCopyConfigsetRequest() {
        }

        public b2bngcCopyConfigsetRequest(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.Messaging = Messaging;
            this.ProcessConfiguration = ProcessConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcCopyConfigsetResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public AcknowledgeConfigurationType AcknowledgeConfiguration;

        public b2bngcCopyConfigsetResponse() {
        }

        public b2bngcCopyConfigsetResponse(Messaging Messaging, AcknowledgeConfigurationType AcknowledgeConfiguration) {
            this.Messaging = Messaging;
            this.AcknowledgeConfiguration = AcknowledgeConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcCopyConfigsetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcCopyConfigsetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeConfigurationType AcknowledgeConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeConfigurationType)(this.results[0]));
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
    public partial class b2bngcCreateConfigsetRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ProcessConfigurationType ProcessConfiguration;

        public b2bngcCreateConfigsetRequest() {
        }

        public b2bngcCreateConfigsetRequest(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.Messaging = Messaging;
            this.ProcessConfiguration = ProcessConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcCreateConfigsetResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public AcknowledgeConfigurationType AcknowledgeConfiguration;

        public b2bngcCreateConfigsetResponse() {
        }

        public b2bngcCreateConfigsetResponse(Messaging Messaging, AcknowledgeConfigurationType AcknowledgeConfiguration) {
            this.Messaging = Messaging;
            this.AcknowledgeConfiguration = AcknowledgeConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcCreateConfigsetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcCreateConfigsetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeConfigurationType AcknowledgeConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeConfigurationType)(this.results[0]));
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
    public partial class b2bngcDeleteConfigsetRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ProcessConfigurationType ProcessConfiguration;

        public b2bngcDeleteConfigsetRequest() {
        }

        public b2bngcDeleteConfigsetRequest(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.Messaging = Messaging;
            this.ProcessConfiguration = ProcessConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcDeleteConfigsetResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public AcknowledgeConfigurationType AcknowledgeConfiguration;

        public b2bngcDeleteConfigsetResponse() {
        }

        public b2bngcDeleteConfigsetResponse(Messaging Messaging, AcknowledgeConfigurationType AcknowledgeConfiguration) {
            this.Messaging = Messaging;
            this.AcknowledgeConfiguration = AcknowledgeConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcDeleteConfigsetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcDeleteConfigsetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeConfigurationType AcknowledgeConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeConfigurationType)(this.results[0]));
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
    public partial class b2bngcFindServiceSkuDetailsRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ProcessConfigurationType ProcessConfiguration;

        public b2bngcFindServiceSkuDetailsRequest() {
        }

        public b2bngcFindServiceSkuDetailsRequest(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.Messaging = Messaging;
            this.ProcessConfiguration = ProcessConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcFindServiceSkuDetailsResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public AcknowledgeConfigurationType AcknowledgeConfiguration;

        public b2bngcFindServiceSkuDetailsResponse() {
        }

        public b2bngcFindServiceSkuDetailsResponse(Messaging Messaging, AcknowledgeConfigurationType AcknowledgeConfiguration) {
            this.Messaging = Messaging;
            this.AcknowledgeConfiguration = AcknowledgeConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcFindServiceSkuDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcFindServiceSkuDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeConfigurationType AcknowledgeConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeConfigurationType)(this.results[0]));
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
    public partial class b2bngcGetConfigsetRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ProcessConfigurationType ProcessConfiguration;

        public b2bngcGetConfigsetRequest() {
        }

        public b2bngcGetConfigsetRequest(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.Messaging = Messaging;
            this.ProcessConfiguration = ProcessConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcGetConfigsetResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public AcknowledgeConfigurationType AcknowledgeConfiguration;

        public b2bngcGetConfigsetResponse() {
        }

        public b2bngcGetConfigsetResponse(Messaging Messaging, AcknowledgeConfigurationType AcknowledgeConfiguration) {
            this.Messaging = Messaging;
            this.AcknowledgeConfiguration = AcknowledgeConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcGetConfigsetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcGetConfigsetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeConfigurationType AcknowledgeConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeConfigurationType)(this.results[0]));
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
    public partial class b2bngcGetServiceLevelDetailsRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public GetConfigurationType GetConfiguration;

        public b2bngcGetServiceLevelDetailsRequest() {
        }

        public b2bngcGetServiceLevelDetailsRequest(Messaging Messaging, GetConfigurationType GetConfiguration) {
            this.Messaging = Messaging;
            this.GetConfiguration = GetConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcGetServiceLevelDetailsResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ShowConfigurationType ShowConfiguration;

        public b2bngcGetServiceLevelDetailsResponse() {
        }

        public b2bngcGetServiceLevelDetailsResponse(Messaging Messaging, ShowConfigurationType ShowConfiguration) {
            this.Messaging = Messaging;
            this.ShowConfiguration = ShowConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcGetServiceLevelDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcGetServiceLevelDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ShowConfigurationType ShowConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ShowConfigurationType)(this.results[0]));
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
    public partial class b2bngcListConfigSetRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public GetConfigurationSetType GetConfigurationSet;

        public b2bngcListConfigSetRequest() {
        }

        public b2bngcListConfigSetRequest(Messaging Messaging, GetConfigurationSetType GetConfigurationSet) {
            this.Messaging = Messaging;
            this.GetConfigurationSet = GetConfigurationSet;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcListConfigSetResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ShowConfigurationSetType ShowConfigurationSet;

        public b2bngcListConfigSetResponse() {
        }

        public b2bngcListConfigSetResponse(Messaging Messaging, ShowConfigurationSetType ShowConfigurationSet) {
            this.Messaging = Messaging;
            this.ShowConfigurationSet = ShowConfigurationSet;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcListConfigSetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcListConfigSetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ShowConfigurationSetType ShowConfigurationSet {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ShowConfigurationSetType)(this.results[0]));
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
    public partial class b2bngcListFamiliesRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public GetConfigurationType GetConfiguration;

        public b2bngcListFamiliesRequest() {
        }

        public b2bngcListFamiliesRequest(Messaging Messaging, GetConfigurationType GetConfiguration) {
            this.Messaging = Messaging;
            this.GetConfiguration = GetConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcListFamiliesResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ShowConfigurationType ShowConfiguration;

        public b2bngcListFamiliesResponse() {
        }

        public b2bngcListFamiliesResponse(Messaging Messaging, ShowConfigurationType ShowConfiguration) {
            this.Messaging = Messaging;
            this.ShowConfiguration = ShowConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcListFamiliesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcListFamiliesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ShowConfigurationType ShowConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ShowConfigurationType)(this.results[0]));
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
    public partial class b2bngcSearchItemRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public GetConfigurationType GetConfiguration;

        public b2bngcSearchItemRequest() {
        }

        public b2bngcSearchItemRequest(Messaging Messaging, GetConfigurationType GetConfiguration) {
            this.Messaging = Messaging;
            this.GetConfiguration = GetConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcSearchItemResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ShowConfigurationType ShowConfiguration;

        public b2bngcSearchItemResponse() {
        }

        public b2bngcSearchItemResponse(Messaging Messaging, ShowConfigurationType ShowConfiguration) {
            this.Messaging = Messaging;
            this.ShowConfiguration = ShowConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcSearchItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcSearchItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ShowConfigurationType ShowConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ShowConfigurationType)(this.results[0]));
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
    public partial class b2bngcShareConfigsetRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ProcessConfigurationType ProcessConfiguration;

        public b2bngcShareConfigsetRequest() {
        }

        public b2bngcShareConfigsetRequest(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.Messaging = Messaging;
            this.ProcessConfiguration = ProcessConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcShareConfigsetResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public AcknowledgeConfigurationType AcknowledgeConfiguration;

        public b2bngcShareConfigsetResponse() {
        }

        public b2bngcShareConfigsetResponse(Messaging Messaging, AcknowledgeConfigurationType AcknowledgeConfiguration) {
            this.Messaging = Messaging;
            this.AcknowledgeConfiguration = AcknowledgeConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcShareConfigsetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcShareConfigsetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeConfigurationType AcknowledgeConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeConfigurationType)(this.results[0]));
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
    public partial class b2bngcUpdateConfigsetRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ProcessConfigurationType ProcessConfiguration;

        public b2bngcUpdateConfigsetRequest() {
        }

        public b2bngcUpdateConfigsetRequest(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.Messaging = Messaging;
            this.ProcessConfiguration = ProcessConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcUpdateConfigsetResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public AcknowledgeConfigurationType AcknowledgeConfiguration;

        public b2bngcUpdateConfigsetResponse() {
        }

        public b2bngcUpdateConfigsetResponse(Messaging Messaging, AcknowledgeConfigurationType AcknowledgeConfiguration) {
            this.Messaging = Messaging;
            this.AcknowledgeConfiguration = AcknowledgeConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcUpdateConfigsetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcUpdateConfigsetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeConfigurationType AcknowledgeConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeConfigurationType)(this.results[0]));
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
    public partial class b2bngcUserProfileRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=0)]
        public GetCustomerPartyMasterType GetCustomerPartyMaster;

        public b2bngcUserProfileRequest() {
        }

        public b2bngcUserProfileRequest(Messaging Messaging, GetCustomerPartyMasterType GetCustomerPartyMaster) {
            this.Messaging = Messaging;
            this.GetCustomerPartyMaster = GetCustomerPartyMaster;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcUserProfileResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=0)]
        public ShowCustomerPartyMasterType ShowCustomerPartyMaster;

        public b2bngcUserProfileResponse() {
        }

        public b2bngcUserProfileResponse(Messaging Messaging, ShowCustomerPartyMasterType ShowCustomerPartyMaster) {
            this.Messaging = Messaging;
            this.ShowCustomerPartyMaster = ShowCustomerPartyMaster;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcUserProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcUserProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ShowCustomerPartyMasterType ShowCustomerPartyMaster {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ShowCustomerPartyMasterType)(this.results[0]));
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
    public partial class b2bngcValidateConfigurationRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ProcessConfigurationType ProcessConfiguration;

        public b2bngcValidateConfigurationRequest() {
        }

        public b2bngcValidateConfigurationRequest(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.Messaging = Messaging;
            this.ProcessConfiguration = ProcessConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcValidateConfigurationResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public AcknowledgeConfigurationType AcknowledgeConfiguration;

        public b2bngcValidateConfigurationResponse() {
        }

        public b2bngcValidateConfigurationResponse(Messaging Messaging, AcknowledgeConfigurationType AcknowledgeConfiguration) {
            this.Messaging = Messaging;
            this.AcknowledgeConfiguration = AcknowledgeConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcValidateConfigurationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcValidateConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeConfigurationType AcknowledgeConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeConfigurationType)(this.results[0]));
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
    public partial class b2bngcpreviewBTOConfigRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public ProcessConfigurationType ProcessConfiguration;

        public b2bngcpreviewBTOConfigRequest() {
        }

        public b2bngcpreviewBTOConfigRequest(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.Messaging = Messaging;
            this.ProcessConfiguration = ProcessConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class b2bngcpreviewBTOConfigResponse {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
        public Messaging Messaging;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=0)]
        public AcknowledgeConfigurationType AcknowledgeConfiguration;

        public b2bngcpreviewBTOConfigResponse() {
        }

        public b2bngcpreviewBTOConfigResponse(Messaging Messaging, AcknowledgeConfigurationType AcknowledgeConfiguration) {
            this.Messaging = Messaging;
            this.AcknowledgeConfiguration = AcknowledgeConfiguration;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class b2bngcpreviewBTOConfigCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public b2bngcpreviewBTOConfigCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public AcknowledgeConfigurationType AcknowledgeConfiguration {
            get {
                base.RaiseExceptionIfNecessary();
                return ((AcknowledgeConfigurationType)(this.results[0]));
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
