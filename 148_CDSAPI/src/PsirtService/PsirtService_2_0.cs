// Client proxy of Cisco's CDS PSIRT service as wsdl.exe writes it (the generated file was missing;
// the event-handler delegates are in Reference.cs beside it), on the suite's CDSASynchWebService.
namespace CDSAPI.PsirtService {
    using System.Web.Services.Protocols;
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PsirtService_2_0SoapBinding", Namespace="urn:suta")]
    public partial class PsirtService_2_0 : CDSAPI.CDSASynchWebService {

        private System.Threading.SendOrPostCallback getPSIRT_2_0OperationCompleted;
        public event getPSIRT_2_0CompletedEventHandler getPSIRT_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getPSIRT", RequestElementName="getPSIRT", RequestNamespace="urn:suta", ResponseElementName="getPSIRTResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getPSIRTReturn")]
        public PSIRT[] getPSIRT_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId, [System.Xml.Serialization.XmlElementAttribute("partyReferenceIds")] string[] partyReferenceIds) {
            object[] results = this.Invoke("getPSIRT_2_0", new object[] {transactionId, partyReferenceIds});
            return ((PSIRT[])(results[0]));
        }

        public void getPSIRT_2_0Async(string transactionId, string[] partyReferenceIds) {
            this.getPSIRT_2_0Async(transactionId, partyReferenceIds, null);
        }

        public void getPSIRT_2_0Async(string transactionId, string[] partyReferenceIds, object userState) {
            if ((this.getPSIRT_2_0OperationCompleted == null)) {
                this.getPSIRT_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPSIRT_2_0OperationCompleted);
            }
            this.InvokeAsync("getPSIRT_2_0", new object[] {transactionId, partyReferenceIds}, this.getPSIRT_2_0OperationCompleted, userState);
        }

        private void OngetPSIRT_2_0OperationCompleted(object arg) {
            if ((this.getPSIRT_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPSIRT_2_0Completed(this, new getPSIRT_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getPSIRTDetails_2_0OperationCompleted;
        public event getPSIRTDetails_2_0CompletedEventHandler getPSIRTDetails_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getPSIRTDetails", RequestElementName="getPSIRTDetails", RequestNamespace="urn:suta", ResponseElementName="getPSIRTDetailsResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getPSIRTDetailsReturn")]
        public PSIRTDetails[] getPSIRTDetails_2_0([System.Xml.Serialization.XmlElementAttribute("psirtIds")] string[] psirtIds) {
            object[] results = this.Invoke("getPSIRTDetails_2_0", new object[] {psirtIds});
            return ((PSIRTDetails[])(results[0]));
        }

        public void getPSIRTDetails_2_0Async(string[] psirtIds) {
            this.getPSIRTDetails_2_0Async(psirtIds, null);
        }

        public void getPSIRTDetails_2_0Async(string[] psirtIds, object userState) {
            if ((this.getPSIRTDetails_2_0OperationCompleted == null)) {
                this.getPSIRTDetails_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPSIRTDetails_2_0OperationCompleted);
            }
            this.InvokeAsync("getPSIRTDetails_2_0", new object[] {psirtIds}, this.getPSIRTDetails_2_0OperationCompleted, userState);
        }

        private void OngetPSIRTDetails_2_0OperationCompleted(object arg) {
            if ((this.getPSIRTDetails_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPSIRTDetails_2_0Completed(this, new getPSIRTDetails_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getPSIRT_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getPSIRT_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public PSIRT[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PSIRT[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getPSIRTDetails_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getPSIRTDetails_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public PSIRTDetails[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PSIRTDetails[])(this.results[0]));
            }
        }
    }

    #pragma warning restore 1591
}
