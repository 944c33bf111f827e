namespace BeldeTia.OAGI3 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.openapplications.org/oagis/9")]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        AddressLine,
        
        /// <remarks/>
        LineOne,
        
        /// <remarks/>
        LineThree,
        
        /// <remarks/>
        LineTwo,
    }
}
