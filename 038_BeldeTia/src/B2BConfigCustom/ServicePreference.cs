namespace BeldeTia.B2BConfigCustom {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    public partial class ServicePreference {
        
        private string servicePreferenceTypeField;
        
        private string serviceNameField;
        
        private string serviceProgramNameField;
        
        private string advHardwareReplacementField;
        
        private string onsiteFieldEngineerField;
        
        private string softwareUpdateField;
        
        private string ciscoHardwareServiceLevelField;
        
        private string ciscoSoftwareServiceLevelField;
        
        private Extension extensionField;
        
        private string startDateField;
        
        private string endDateField;
        
        private string durationField;

        public string ServicePreferenceType {
            get {
                return this.servicePreferenceTypeField;
            }
            set {
                this.servicePreferenceTypeField = value;
            }
        }
        
        public string ServiceName {
            get {
                return this.serviceNameField;
            }
            set {
                this.serviceNameField = value;
            }
        }
        
        public string ServiceProgramName {
            get {
                return this.serviceProgramNameField;
            }
            set {
                this.serviceProgramNameField = value;
            }
        }
        
        public string AdvHardwareReplacement {
            get {
                return this.advHardwareReplacementField;
            }
            set {
                this.advHardwareReplacementField = value;
            }
        }
        
        public string OnsiteFieldEngineer {
            get {
                return this.onsiteFieldEngineerField;
            }
            set {
                this.onsiteFieldEngineerField = value;
            }
        }
        
        public string SoftwareUpdate {
            get {
                return this.softwareUpdateField;
            }
            set {
                this.softwareUpdateField = value;
            }
        }
        
        public string CiscoHardwareServiceLevel {
            get {
                return this.ciscoHardwareServiceLevelField;
            }
            set {
                this.ciscoHardwareServiceLevelField = value;
            }
        }
        
        public string CiscoSoftwareServiceLevel {
            get {
                return this.ciscoSoftwareServiceLevelField;
            }
            set {
                this.ciscoSoftwareServiceLevelField = value;
            }
        }
        
        public Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        public string StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public string EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
    }
}
