// Client proxy of Cisco's CDS end-of-life service as wsdl.exe writes it (the generated file was missing;
// the event-handler delegates are in Reference.cs beside it), on the suite's CDSASynchWebService.
namespace CDSAPI.EoXService {
    using System.Web.Services.Protocols;
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EoXService_2_0SoapBinding", Namespace="urn:suta")]
    public partial class EoXService_2_0 : CDSAPI.CDSASynchWebService {

        private System.Threading.SendOrPostCallback getHardwareEoX_2_0OperationCompleted;
        public event getHardwareEoX_2_0CompletedEventHandler getHardwareEoX_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getHardwareEoX", RequestElementName="getHardwareEoX", RequestNamespace="urn:suta", ResponseElementName="getHardwareEoXResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getHardwareEoXReturn")]
        public HardwareEoX[] getHardwareEoX_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId, [System.Xml.Serialization.XmlElementAttribute("partyReferenceId")] string[] partyReferenceId) {
            object[] results = this.Invoke("getHardwareEoX_2_0", new object[] {transactionId, partyReferenceId});
            return ((HardwareEoX[])(results[0]));
        }

        public void getHardwareEoX_2_0Async(string transactionId, string[] partyReferenceId) {
            this.getHardwareEoX_2_0Async(transactionId, partyReferenceId, null);
        }

        public void getHardwareEoX_2_0Async(string transactionId, string[] partyReferenceId, object userState) {
            if ((this.getHardwareEoX_2_0OperationCompleted == null)) {
                this.getHardwareEoX_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHardwareEoX_2_0OperationCompleted);
            }
            this.InvokeAsync("getHardwareEoX_2_0", new object[] {transactionId, partyReferenceId}, this.getHardwareEoX_2_0OperationCompleted, userState);
        }

        private void OngetHardwareEoX_2_0OperationCompleted(object arg) {
            if ((this.getHardwareEoX_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHardwareEoX_2_0Completed(this, new getHardwareEoX_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getHardwareEoXBulletin_2_0OperationCompleted;
        public event getHardwareEoXBulletin_2_0CompletedEventHandler getHardwareEoXBulletin_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getHardwareEoXBulletin", RequestElementName="getHardwareEoXBulletin", RequestNamespace="urn:suta", ResponseElementName="getHardwareEoXBulletinResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getHardwareEoXBulletinReturn")]
        public HardwareEoXBulletin[] getHardwareEoXBulletin_2_0([System.Xml.Serialization.XmlElementAttribute("hardwareEoXId")] string[] hardwareEoXId) {
            object[] results = this.Invoke("getHardwareEoXBulletin_2_0", new object[] {hardwareEoXId});
            return ((HardwareEoXBulletin[])(results[0]));
        }

        public void getHardwareEoXBulletin_2_0Async(string[] hardwareEoXId) {
            this.getHardwareEoXBulletin_2_0Async(hardwareEoXId, null);
        }

        public void getHardwareEoXBulletin_2_0Async(string[] hardwareEoXId, object userState) {
            if ((this.getHardwareEoXBulletin_2_0OperationCompleted == null)) {
                this.getHardwareEoXBulletin_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHardwareEoXBulletin_2_0OperationCompleted);
            }
            this.InvokeAsync("getHardwareEoXBulletin_2_0", new object[] {hardwareEoXId}, this.getHardwareEoXBulletin_2_0OperationCompleted, userState);
        }

        private void OngetHardwareEoXBulletin_2_0OperationCompleted(object arg) {
            if ((this.getHardwareEoXBulletin_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHardwareEoXBulletin_2_0Completed(this, new getHardwareEoXBulletin_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getSoftwareEoX_2_0OperationCompleted;
        public event getSoftwareEoX_2_0CompletedEventHandler getSoftwareEoX_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getSoftwareEoX", RequestElementName="getSoftwareEoX", RequestNamespace="urn:suta", ResponseElementName="getSoftwareEoXResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getSoftwareEoXReturn")]
        public SoftwareEoX[] getSoftwareEoX_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId, [System.Xml.Serialization.XmlElementAttribute("partyReferenceId")] string[] partyReferenceId) {
            object[] results = this.Invoke("getSoftwareEoX_2_0", new object[] {transactionId, partyReferenceId});
            return ((SoftwareEoX[])(results[0]));
        }

        public void getSoftwareEoX_2_0Async(string transactionId, string[] partyReferenceId) {
            this.getSoftwareEoX_2_0Async(transactionId, partyReferenceId, null);
        }

        public void getSoftwareEoX_2_0Async(string transactionId, string[] partyReferenceId, object userState) {
            if ((this.getSoftwareEoX_2_0OperationCompleted == null)) {
                this.getSoftwareEoX_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSoftwareEoX_2_0OperationCompleted);
            }
            this.InvokeAsync("getSoftwareEoX_2_0", new object[] {transactionId, partyReferenceId}, this.getSoftwareEoX_2_0OperationCompleted, userState);
        }

        private void OngetSoftwareEoX_2_0OperationCompleted(object arg) {
            if ((this.getSoftwareEoX_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSoftwareEoX_2_0Completed(this, new getSoftwareEoX_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getSoftwareEoXBulletin_2_0OperationCompleted;
        public event getSoftwareEoXBulletin_2_0CompletedEventHandler getSoftwareEoXBulletin_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getSoftwareEoXBulletin", RequestElementName="getSoftwareEoXBulletin", RequestNamespace="urn:suta", ResponseElementName="getSoftwareEoXBulletinResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getSoftwareEoXBulletinReturn")]
        public SoftwareEoXBulletin[] getSoftwareEoXBulletin_2_0([System.Xml.Serialization.XmlElementAttribute("swEOXId")] string[] swEOXId) {
            object[] results = this.Invoke("getSoftwareEoXBulletin_2_0", new object[] {swEOXId});
            return ((SoftwareEoXBulletin[])(results[0]));
        }

        public void getSoftwareEoXBulletin_2_0Async(string[] swEOXId) {
            this.getSoftwareEoXBulletin_2_0Async(swEOXId, null);
        }

        public void getSoftwareEoXBulletin_2_0Async(string[] swEOXId, object userState) {
            if ((this.getSoftwareEoXBulletin_2_0OperationCompleted == null)) {
                this.getSoftwareEoXBulletin_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSoftwareEoXBulletin_2_0OperationCompleted);
            }
            this.InvokeAsync("getSoftwareEoXBulletin_2_0", new object[] {swEOXId}, this.getSoftwareEoXBulletin_2_0OperationCompleted, userState);
        }

        private void OngetSoftwareEoXBulletin_2_0OperationCompleted(object arg) {
            if ((this.getSoftwareEoXBulletin_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSoftwareEoXBulletin_2_0Completed(this, new getSoftwareEoXBulletin_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getHWEoxMigrationPIDs_2_0OperationCompleted;
        public event getHWEoxMigrationPIDs_2_0CompletedEventHandler getHWEoxMigrationPIDs_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getHWEoxMigrationPIDs", RequestElementName="getHWEoxMigrationPIDs", RequestNamespace="urn:suta", ResponseElementName="getHWEoxMigrationPIDsResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getHWEoxMigrationPIDsReturn")]
        public HardwareEoXMigPIDDetails[] getHWEoxMigrationPIDs_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string trxnId, [System.Xml.Serialization.XmlElementAttribute("hardwareEoXID")] string[] hardwareEoXID) {
            object[] results = this.Invoke("getHWEoxMigrationPIDs_2_0", new object[] {applicationID, trxnId, hardwareEoXID});
            return ((HardwareEoXMigPIDDetails[])(results[0]));
        }

        public void getHWEoxMigrationPIDs_2_0Async(string applicationID, string trxnId, string[] hardwareEoXID) {
            this.getHWEoxMigrationPIDs_2_0Async(applicationID, trxnId, hardwareEoXID, null);
        }

        public void getHWEoxMigrationPIDs_2_0Async(string applicationID, string trxnId, string[] hardwareEoXID, object userState) {
            if ((this.getHWEoxMigrationPIDs_2_0OperationCompleted == null)) {
                this.getHWEoxMigrationPIDs_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHWEoxMigrationPIDs_2_0OperationCompleted);
            }
            this.InvokeAsync("getHWEoxMigrationPIDs_2_0", new object[] {applicationID, trxnId, hardwareEoXID}, this.getHWEoxMigrationPIDs_2_0OperationCompleted, userState);
        }

        private void OngetHWEoxMigrationPIDs_2_0OperationCompleted(object arg) {
            if ((this.getHWEoxMigrationPIDs_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHWEoxMigrationPIDs_2_0Completed(this, new getHWEoxMigrationPIDs_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getHardwareEoX_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getHardwareEoX_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HardwareEoX[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((HardwareEoX[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getHardwareEoXBulletin_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getHardwareEoXBulletin_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HardwareEoXBulletin[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((HardwareEoXBulletin[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getSoftwareEoX_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getSoftwareEoX_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SoftwareEoX[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SoftwareEoX[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getSoftwareEoXBulletin_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getSoftwareEoXBulletin_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SoftwareEoXBulletin[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SoftwareEoXBulletin[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getHWEoxMigrationPIDs_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getHWEoxMigrationPIDs_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HardwareEoXMigPIDDetails[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((HardwareEoXMigPIDDetails[])(this.results[0]));
            }
        }
    }

    #pragma warning restore 1591
}
