// Data types of Cisco's CDS party-registration service as the proxy generator writes them (the generated file was
// missing), the same schema types the service agent (100) uses.
namespace CDSAPI.PartyRegistration {
    #pragma warning disable 1591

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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class PartyRegistrationRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string applicationId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public Party party { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class Party {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string partnerName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string name { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string customerTheater { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string emailNotification { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public ApplicationSpecific applnSpecific { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public Contacts contacts { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public Locations locations { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public PartyClassifications partyClassifications { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class ApplicationSpecific {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string name { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class Contacts {
        [System.Xml.Serialization.XmlElementAttribute("partyContact", Order=0)]
        public PartyContact[] partyContact { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class PartyContact {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string primaryFlag { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string type { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string userAccess { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public ContactId contactId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public ContactRoles contactRoles { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public PersonProfile personProfile { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public InternetAddresses internetAddresses { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class ContactId {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string id { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string idType { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class ContactRoles {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public Role roles { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class Role {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class PersonProfile {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string familyName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string givenName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class InternetAddresses {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public InternetAddress internetAddress { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class InternetAddress {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string emailAddress { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class Locations {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public Addresses addresses { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class Addresses {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public Address address { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class Address {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public Country country { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public StateOrProvince stateOrProvince { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public city city { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public addressLine addressLine { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public postalCode postalCode { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class Country {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class StateOrProvince {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public Province province { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public State state { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class Province {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class State {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class PartyClassifications {
        [System.Xml.Serialization.XmlElementAttribute("partyClassification", Order=0)]
        public PartyClassification[] partyClassification { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class PartyClassification {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string categoryCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string categoryName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class CustomerResponse {
        [System.Xml.Serialization.XmlElementAttribute("custArray", Order=0)]
        public Customer[] custArray { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class Customer {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string customerName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string addressLine1 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string addressLine2 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string addressLine3 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string city { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string county { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string state { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string country { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string postalCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string customerTheatre { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string verticalMarket { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public string marketSegment { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class city {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string name { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class addressLine {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string name { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class postalCode {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string name { get; set; }
    }
    #pragma warning restore 1591
}
