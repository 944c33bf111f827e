#pragma warning disable 1591

namespace Solbetia.PartnerServices.CDS.ServiceAgent.MedianetService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public enum reportFormat {
        
        WORD,
        
        PDF,
        
        EXCEL,
    }
}

#pragma warning restore 1591
