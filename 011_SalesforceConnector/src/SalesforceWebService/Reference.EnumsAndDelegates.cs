namespace SalesforceConnector.SalesforceWebService {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void describeDataCategoryGroupsCompletedEventHandler(object sender, describeDataCategoryGroupsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void describeSoftphoneLayoutCompletedEventHandler(object sender, describeSoftphoneLayoutCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void describeTabsCompletedEventHandler(object sender, describeTabsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void emptyRecycleBinCompletedEventHandler(object sender, emptyRecycleBinCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public enum fieldType {
        
        @string,
        
        picklist,
        
        multipicklist,
        
        combobox,
        
        reference,
        
        base64,
        
        boolean,
        
        currency,
        
        textarea,
        
        @int,
        
        @double,
        
        percent,
        
        phone,
        
        id,
        
        date,
        
        datetime,
        
        time,
        
        url,
        
        email,
        
        encryptedstring,
        
        anyType,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public enum layoutComponentType {
        
        Field,
        
        Separator,
        
        SControl,
        
        EmptySpace,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void mergeCompletedEventHandler(object sender, mergeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void processCompletedEventHandler(object sender, processCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void resetPasswordCompletedEventHandler(object sender, resetPasswordCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void sendEmailCompletedEventHandler(object sender, sendEmailCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
    public enum soapType {
        
        [System.Xml.Serialization.XmlEnumAttribute("tns:ID")]
        tnsID,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:base64Binary")]
        xsdbase64Binary,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:boolean")]
        xsdboolean,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:double")]
        xsddouble,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:int")]
        xsdint,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:string")]
        xsdstring,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:date")]
        xsddate,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:dateTime")]
        xsddateTime,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:time")]
        xsdtime,
        
        [System.Xml.Serialization.XmlEnumAttribute("xsd:anyType")]
        xsdanyType,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void undeleteCompletedEventHandler(object sender, undeleteCompletedEventArgs e);
}
