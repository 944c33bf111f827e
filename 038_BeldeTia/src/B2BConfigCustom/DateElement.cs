namespace BeldeTia.B2BConfigCustom {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    public partial class DateElement {
        
        private string nameField;
        
        private System.DateTime valueField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Value")]
        public string ValueStr {
            get {
                return DateTimeHelper.Get(valueField,
                    () => { return true; });
            }
            set {
                DateTimeHelper.Set(value,
                    (cur) => { valueField = cur; },
                    (cur) => { });
            }
        }
    }
}
