namespace BeldeTia.OAGI4 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("TimeZoneCode", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public enum clm6TimeZoneCode1_TimeZoneCodeContentType {
        
        /// <remarks/>
        M0100,
        
        /// <remarks/>
        M0100EU,
        
        /// <remarks/>
        M0200,
        
        /// <remarks/>
        M0300,
        
        /// <remarks/>
        M0300BR,
        
        /// <remarks/>
        M0300GL,
        
        /// <remarks/>
        M0300US,
        
        /// <remarks/>
        M0330US,
        
        /// <remarks/>
        M0400,
        
        /// <remarks/>
        M0400BR,
        
        /// <remarks/>
        M0400CL,
        
        /// <remarks/>
        M0400GL,
        
        /// <remarks/>
        M0400PY,
        
        /// <remarks/>
        M0400US,
        
        /// <remarks/>
        M0500,
        
        /// <remarks/>
        M0500BR,
        
        /// <remarks/>
        M0500CU,
        
        /// <remarks/>
        M0500US,
        
        /// <remarks/>
        M0600,
        
        /// <remarks/>
        M0600CL,
        
        /// <remarks/>
        M0600US,
        
        /// <remarks/>
        M0700,
        
        /// <remarks/>
        M0700US,
        
        /// <remarks/>
        M0800,
        
        /// <remarks/>
        M0800US,
        
        /// <remarks/>
        M0830,
        
        /// <remarks/>
        M0900,
        
        /// <remarks/>
        M0900US,
        
        /// <remarks/>
        M1000,
        
        /// <remarks/>
        M1000US,
        
        /// <remarks/>
        M1100,
        
        /// <remarks/>
        M1200,
        
        /// <remarks/>
        P0000,
        
        /// <remarks/>
        P0000EU,
        
        /// <remarks/>
        P0100,
        
        /// <remarks/>
        P0100EU,
        
        /// <remarks/>
        P0100NA,
        
        /// <remarks/>
        P0200,
        
        /// <remarks/>
        P0200EG,
        
        /// <remarks/>
        P0200EU,
        
        /// <remarks/>
        P0200IL,
        
        /// <remarks/>
        P0200JO,
        
        /// <remarks/>
        P0200SY,
        
        /// <remarks/>
        P0300,
        
        /// <remarks/>
        P0300EU,
        
        /// <remarks/>
        P0300IQ,
        
        /// <remarks/>
        P0330IR,
        
        /// <remarks/>
        P0400,
        
        /// <remarks/>
        P0400EU,
        
        /// <remarks/>
        P0430,
        
        /// <remarks/>
        P0500,
        
        /// <remarks/>
        P0500EU,
        
        /// <remarks/>
        P0530,
        
        /// <remarks/>
        P0545,
        
        /// <remarks/>
        P0600,
        
        /// <remarks/>
        P0600EU,
        
        /// <remarks/>
        P0630,
        
        /// <remarks/>
        P0700,
        
        /// <remarks/>
        P0700EU,
        
        /// <remarks/>
        P0800,
        
        /// <remarks/>
        P0800EU,
        
        /// <remarks/>
        P0900,
        
        /// <remarks/>
        P0900EU,
        
        /// <remarks/>
        P0930,
        
        /// <remarks/>
        P0930AUS,
        
        /// <remarks/>
        P1000,
        
        /// <remarks/>
        P1000AUS,
        
        /// <remarks/>
        P1030AUS,
        
        /// <remarks/>
        P1000EU,
        
        /// <remarks/>
        P1100,
        
        /// <remarks/>
        P1100EU,
        
        /// <remarks/>
        P1200,
        
        /// <remarks/>
        P1200EU,
        
        /// <remarks/>
        P1200NZ,
        
        /// <remarks/>
        P1245NZ,
        
        /// <remarks/>
        P1300,
        
        /// <remarks/>
        P1300EU,
        
        /// <remarks/>
        P1400,
    }
}
