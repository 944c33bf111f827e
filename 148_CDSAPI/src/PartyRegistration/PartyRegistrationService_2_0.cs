// Client proxy of Cisco's CDS party-registration service as wsdl.exe writes it (the generated file was missing;
// the event-handler delegates are in Reference.cs beside it), on the suite's CDSASynchWebService.
namespace CDSAPI.PartyRegistration {
    using System.Web.Services.Protocols;
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PartyRegistrationService_2_0SoapBinding", Namespace="urn:suta")]
    public partial class PartyRegistrationService_2_0 : CDSAPI.CDSASynchWebService {

        private System.Threading.SendOrPostCallback getCustomerNames_2_0OperationCompleted;
        public event getCustomerNames_2_0CompletedEventHandler getCustomerNames_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getCustomerNames", RequestElementName="getCustomerNames", RequestNamespace="urn:suta", ResponseElementName="getCustomerNamesResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getCustomerNamesReturn", IsNullable=true)]
        public CustomerResponse getCustomerNames_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string partyName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string addressLine, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string city, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string state, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string country, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string postalCode) {
            object[] results = this.Invoke("getCustomerNames_2_0", new object[] {partyName, addressLine, city, state, country, postalCode});
            return ((CustomerResponse)(results[0]));
        }

        public void getCustomerNames_2_0Async(string partyName, string addressLine, string city, string state, string country, string postalCode) {
            this.getCustomerNames_2_0Async(partyName, addressLine, city, state, country, postalCode, null);
        }

        public void getCustomerNames_2_0Async(string partyName, string addressLine, string city, string state, string country, string postalCode, object userState) {
            if ((this.getCustomerNames_2_0OperationCompleted == null)) {
                this.getCustomerNames_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCustomerNames_2_0OperationCompleted);
            }
            this.InvokeAsync("getCustomerNames_2_0", new object[] {partyName, addressLine, city, state, country, postalCode}, this.getCustomerNames_2_0OperationCompleted, userState);
        }

        private void OngetCustomerNames_2_0OperationCompleted(object arg) {
            if ((this.getCustomerNames_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCustomerNames_2_0Completed(this, new getCustomerNames_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getMyRegistrations_2_0OperationCompleted;
        public event getMyRegistrations_2_0CompletedEventHandler getMyRegistrations_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getMyRegistrations", RequestElementName="getMyRegistrations", RequestNamespace="urn:suta", ResponseElementName="getMyRegistrationsResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getMyRegistrationsReturn")]
        public PartyRegistrationObject[] getMyRegistrations_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string partnerCCOID) {
            object[] results = this.Invoke("getMyRegistrations_2_0", new object[] {partnerCCOID});
            return ((PartyRegistrationObject[])(results[0]));
        }

        public void getMyRegistrations_2_0Async(string partnerCCOID) {
            this.getMyRegistrations_2_0Async(partnerCCOID, null);
        }

        public void getMyRegistrations_2_0Async(string partnerCCOID, object userState) {
            if ((this.getMyRegistrations_2_0OperationCompleted == null)) {
                this.getMyRegistrations_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMyRegistrations_2_0OperationCompleted);
            }
            this.InvokeAsync("getMyRegistrations_2_0", new object[] {partnerCCOID}, this.getMyRegistrations_2_0OperationCompleted, userState);
        }

        private void OngetMyRegistrations_2_0OperationCompleted(object arg) {
            if ((this.getMyRegistrations_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMyRegistrations_2_0Completed(this, new getMyRegistrations_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback registerParty_2_0OperationCompleted;
        public event registerParty_2_0CompletedEventHandler registerParty_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("registerParty", RequestElementName="registerParty", RequestNamespace="urn:suta", ResponseElementName="registerPartyResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("registerPartyReturn", IsNullable=true)]
        public string registerParty_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PartyRegistrationRequest partyRegReq) {
            object[] results = this.Invoke("registerParty_2_0", new object[] {partyRegReq});
            return ((string)(results[0]));
        }

        public void registerParty_2_0Async(PartyRegistrationRequest partyRegReq) {
            this.registerParty_2_0Async(partyRegReq, null);
        }

        public void registerParty_2_0Async(PartyRegistrationRequest partyRegReq, object userState) {
            if ((this.registerParty_2_0OperationCompleted == null)) {
                this.registerParty_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnregisterParty_2_0OperationCompleted);
            }
            this.InvokeAsync("registerParty_2_0", new object[] {partyRegReq}, this.registerParty_2_0OperationCompleted, userState);
        }

        private void OnregisterParty_2_0OperationCompleted(object arg) {
            if ((this.registerParty_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.registerParty_2_0Completed(this, new registerParty_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getCustomerNames_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getCustomerNames_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public CustomerResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CustomerResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getMyRegistrations_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getMyRegistrations_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public PartyRegistrationObject[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PartyRegistrationObject[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class registerParty_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal registerParty_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    #pragma warning restore 1591
}
