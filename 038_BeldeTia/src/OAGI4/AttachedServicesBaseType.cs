namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachedServicesType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AttachedServicesBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class AttachedServicesBaseType : IdentificationType
    {
        
        private ItemType attachedServiceItemField;

        private EffectivityType[] effectivityField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemType AttachedServiceItem
        {
            get
            {
                return this.attachedServiceItemField;
            }
            set
            {
                this.attachedServiceItemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Effectivity")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EffectivityType[] Effectivity
        {
            get
            {
                return this.effectivityField;
            }
            set
            {
                this.effectivityField = value;
            }
        }
    }
}
