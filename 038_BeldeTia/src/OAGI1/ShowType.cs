using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BeldeTia.OAGI1
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class ShowType : ResponseVerbType {
        
        private string recordSetStartNumberField;
        
        private string recordSetCountField;
        
        private string recordSetTotalField;
        
        private bool recordSetCompleteIndicatorField;
        
        private bool recordSetCompleteIndicatorFieldSpecified;
        
        private string recordSetReferenceIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string recordSetStartNumber {
            get {
                return this.recordSetStartNumberField;
            }
            set {
                this.recordSetStartNumberField = value;
                this.RaisePropertyChanged("recordSetStartNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string recordSetCount {
            get {
                return this.recordSetCountField;
            }
            set {
                this.recordSetCountField = value;
                this.RaisePropertyChanged("recordSetCount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string recordSetTotal {
            get {
                return this.recordSetTotalField;
            }
            set {
                this.recordSetTotalField = value;
                this.RaisePropertyChanged("recordSetTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool recordSetCompleteIndicator {
            get {
                return this.recordSetCompleteIndicatorField;
            }
            set {
                this.recordSetCompleteIndicatorField = value;
                this.RaisePropertyChanged("recordSetCompleteIndicator");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recordSetCompleteIndicatorSpecified {
            get {
                return this.recordSetCompleteIndicatorFieldSpecified;
            }
            set {
                this.recordSetCompleteIndicatorFieldSpecified = value;
                this.RaisePropertyChanged("recordSetCompleteIndicatorSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        public string recordSetReferenceId {
            get {
                return this.recordSetReferenceIdField;
            }
            set {
                this.recordSetReferenceIdField = value;
                this.RaisePropertyChanged("recordSetReferenceId");
            }
        }
    }
}
