// Types of the generated service reference that the files beside it use and that were missing,
// written from their uses (shapes taken from the same OAGIS schema types generated elsewhere in this part).
namespace BeldeTia.B2BConfigCustom {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class Address {
        [System.Xml.Serialization.XmlElementAttribute("AddressLine")]
        public string[] AddressLine { get; set; }

        public string BuildingName { get; set; }

        public string CityName { get; set; }

        public string CountryCode { get; set; }

        public string PostalCode { get; set; }

        public string State { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class BooleanElement {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class EndUserLocation {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class InstallSiteLocation {
        public Address Address { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LeadTime : object, System.ComponentModel.INotifyPropertyChanged {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class NumberElement {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class Receiver {
        public string LogicalID { get; set; }

        public string ReferenceID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ShippingSiteLocation {
    }

}
