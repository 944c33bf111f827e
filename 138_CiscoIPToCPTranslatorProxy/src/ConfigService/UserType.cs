namespace CiscoIPToCPTranslatorProxy.ConfigService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class UserType : ServiceRequestType {
        
        private string ccoUserIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ccoUserId {
            get {
                return this.ccoUserIdField;
            }
            set {
                this.ccoUserIdField = value;
            }
        }
    }
}
