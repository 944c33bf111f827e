// Data types of the party-registration service that the generated file was missing, written
// as svcutil writes them, with the members the agent sets and reads.
namespace Solbetia.PartnerServices.CDS.ServiceAgent.PartyRegistrationService_2_0 {
    #pragma warning disable 1591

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

    #pragma warning restore 1591
}
