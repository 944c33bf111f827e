// Client proxy of Cisco's CDS field-notice service as wsdl.exe writes it (the generated file was missing;
// the event-handler delegates are in Reference.cs beside it), on the suite's CDSASynchWebService.
namespace CDSAPI.FNService {
    using System.Web.Services.Protocols;
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.WebServiceBindingAttribute(Name="FNService_2_0SoapBinding", Namespace="urn:suta")]
    public partial class FNService_2_0 : CDSAPI.CDSASynchWebService {

        private System.Threading.SendOrPostCallback getFN_2_0OperationCompleted;
        public event getFN_2_0CompletedEventHandler getFN_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getFN", RequestElementName="getFN", RequestNamespace="urn:suta", ResponseElementName="getFNResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getFNReturn")]
        public FN[] getFN_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId, [System.Xml.Serialization.XmlElementAttribute("partyReferenceIds")] string[] partyReferenceIds) {
            object[] results = this.Invoke("getFN_2_0", new object[] {transactionId, partyReferenceIds});
            return ((FN[])(results[0]));
        }

        public void getFN_2_0Async(string transactionId, string[] partyReferenceIds) {
            this.getFN_2_0Async(transactionId, partyReferenceIds, null);
        }

        public void getFN_2_0Async(string transactionId, string[] partyReferenceIds, object userState) {
            if ((this.getFN_2_0OperationCompleted == null)) {
                this.getFN_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFN_2_0OperationCompleted);
            }
            this.InvokeAsync("getFN_2_0", new object[] {transactionId, partyReferenceIds}, this.getFN_2_0OperationCompleted, userState);
        }

        private void OngetFN_2_0OperationCompleted(object arg) {
            if ((this.getFN_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFN_2_0Completed(this, new getFN_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getFNDetails_2_0OperationCompleted;
        public event getFNDetails_2_0CompletedEventHandler getFNDetails_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getFNDetails", RequestElementName="getFNDetails", RequestNamespace="urn:suta", ResponseElementName="getFNDetailsResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getFNDetailsReturn")]
        public FNDetails[] getFNDetails_2_0([System.Xml.Serialization.XmlElementAttribute("fnIds")] string[] fnIds) {
            object[] results = this.Invoke("getFNDetails_2_0", new object[] {fnIds});
            return ((FNDetails[])(results[0]));
        }

        public void getFNDetails_2_0Async(string[] fnIds) {
            this.getFNDetails_2_0Async(fnIds, null);
        }

        public void getFNDetails_2_0Async(string[] fnIds, object userState) {
            if ((this.getFNDetails_2_0OperationCompleted == null)) {
                this.getFNDetails_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFNDetails_2_0OperationCompleted);
            }
            this.InvokeAsync("getFNDetails_2_0", new object[] {fnIds}, this.getFNDetails_2_0OperationCompleted, userState);
        }

        private void OngetFNDetails_2_0OperationCompleted(object arg) {
            if ((this.getFNDetails_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFNDetails_2_0Completed(this, new getFNDetails_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getFN_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getFN_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public FN[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((FN[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getFNDetails_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getFNDetails_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public FNDetails[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((FNDetails[])(this.results[0]));
            }
        }
    }

    #pragma warning restore 1591
}
