namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ConfiguratorPath", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfiguratorPathType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ConfiguratorPathType : ConfiguratorPathBaseType
    {
        
        private ConfiguratorPathExtensionType[] extensionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ConfiguratorPathExtensionType[] Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }
    }
}
