namespace Solbetia.PartnerServices.CDS.ServiceAgent.PartyRegistrationService_2_0 {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PartyRegistrationService_2_0Client : System.ServiceModel.ClientBase<PartyRegistrationService_2_0>, PartyRegistrationService_2_0 {
        
        public PartyRegistrationService_2_0Client() {
        }
        
        public PartyRegistrationService_2_0Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PartyRegistrationService_2_0Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PartyRegistrationService_2_0Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PartyRegistrationService_2_0Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCustomerNames_2_0Response PartyRegistrationService_2_0.getCustomerNames_2_0(getCustomerNames_2_0Request request) {
            return base.Channel.getCustomerNames_2_0(request);
        }
        
        public CustomerResponse getCustomerNames_2_0(string partyName, string addressLine, string city, string state, string country, string postalCode) {
            getCustomerNames_2_0Request inValue = new getCustomerNames_2_0Request();
            inValue.partyName = partyName;
            inValue.addressLine = addressLine;
            inValue.city = city;
            inValue.state = state;
            inValue.country = country;
            inValue.postalCode = postalCode;
            getCustomerNames_2_0Response retVal = ((PartyRegistrationService_2_0)(this)).getCustomerNames_2_0(inValue);
            return retVal.getCustomerNamesReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMyRegistrations_2_0Response PartyRegistrationService_2_0.getMyRegistrations_2_0(getMyRegistrations_2_0Request request) {
            return base.Channel.getMyRegistrations_2_0(request);
        }
        
        public PartyRegistrationObject[] getMyRegistrations_2_0(string partnerCCOID) {
            getMyRegistrations_2_0Request inValue = new getMyRegistrations_2_0Request();
            inValue.partnerCCOID = partnerCCOID;
            getMyRegistrations_2_0Response retVal = ((PartyRegistrationService_2_0)(this)).getMyRegistrations_2_0(inValue);
            return retVal.getMyRegistrationsReturn;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        registerParty_2_0Response PartyRegistrationService_2_0.registerParty_2_0(registerParty_2_0Request request) {
            return base.Channel.registerParty_2_0(request);
        }
        
        public string registerParty_2_0(PartyRegistrationRequest partyRegReq) {
            registerParty_2_0Request inValue = new registerParty_2_0Request();
            inValue.partyRegReq = partyRegReq;
            registerParty_2_0Response retVal = ((PartyRegistrationService_2_0)(this)).registerParty_2_0(inValue);
            return retVal.registerPartyReturn;
        }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMyRegistrationsResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public class getMyRegistrations_2_0Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getMyRegistrationsReturn")]
        public PartyRegistrationObject[] getMyRegistrationsReturn;
        
        public getMyRegistrations_2_0Response() {
        }
        
        public getMyRegistrations_2_0Response(PartyRegistrationObject[] getMyRegistrationsReturn) {
            this.getMyRegistrationsReturn = getMyRegistrationsReturn;
        }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCustomerNames", WrapperNamespace="urn:suta", IsWrapped=true)]
    public class getCustomerNames_2_0Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string partyName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string addressLine;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=2)]
        public string city;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=3)]
        public string state;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=4)]
        public string country;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=5)]
        public string postalCode;
        
        public getCustomerNames_2_0Request() {
        }
        
        public getCustomerNames_2_0Request(string partyName, string addressLine, string city, string state, string country, string postalCode) {
            this.partyName = partyName;
            this.addressLine = addressLine;
            this.city = city;
            this.state = state;
            this.country = country;
            this.postalCode = postalCode;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.partyregistration2_0.suta.sts.cisco.com")]
    public class PartyRegistrationObject : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int applicationIdField;
        
        private string countryCodeField;
        
        private string emailAddressField;
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string marketSegmentCodeField;
        
        private string networkDescriptionField;
        
        private string partnerTypeCodeField;
        
        private string partyNameField;
        
        private string registrationIdField;
        
        private string stateCodeField;
        
        private string verticalMarketCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int applicationId {
            get {
                return this.applicationIdField;
            }
            set {
                this.applicationIdField = value;
                this.RaisePropertyChanged("applicationId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string countryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
                this.RaisePropertyChanged("countryCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string emailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
                this.RaisePropertyChanged("emailAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
                this.RaisePropertyChanged("firstName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
                this.RaisePropertyChanged("lastName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string marketSegmentCode {
            get {
                return this.marketSegmentCodeField;
            }
            set {
                this.marketSegmentCodeField = value;
                this.RaisePropertyChanged("marketSegmentCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string networkDescription {
            get {
                return this.networkDescriptionField;
            }
            set {
                this.networkDescriptionField = value;
                this.RaisePropertyChanged("networkDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string partnerTypeCode {
            get {
                return this.partnerTypeCodeField;
            }
            set {
                this.partnerTypeCodeField = value;
                this.RaisePropertyChanged("partnerTypeCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string partyName {
            get {
                return this.partyNameField;
            }
            set {
                this.partyNameField = value;
                this.RaisePropertyChanged("partyName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string registrationId {
            get {
                return this.registrationIdField;
            }
            set {
                this.registrationIdField = value;
                this.RaisePropertyChanged("registrationId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string stateCode {
            get {
                return this.stateCodeField;
            }
            set {
                this.stateCodeField = value;
                this.RaisePropertyChanged("stateCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public string verticalMarketCode {
            get {
                return this.verticalMarketCodeField;
            }
            set {
                this.verticalMarketCodeField = value;
                this.RaisePropertyChanged("verticalMarketCode");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="registerParty", WrapperNamespace="urn:suta", IsWrapped=true)]
    public class registerParty_2_0Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public PartyRegistrationRequest partyRegReq;
        
        public registerParty_2_0Request() {
        }
        
        public registerParty_2_0Request(PartyRegistrationRequest partyRegReq) {
            this.partyRegReq = partyRegReq;
        }
    }
}
