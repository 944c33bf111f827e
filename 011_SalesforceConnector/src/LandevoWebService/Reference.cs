#pragma warning disable 1591

namespace SalesforceConnector.LandevoWebService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10")]
    public enum ErrorCode {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        Exception,
        
        /// <remarks/>
        DoesNotExist,
        
        /// <remarks/>
        NoSuchObject,
        
        /// <remarks/>
        NullValueNotAllowed,
        
        /// <remarks/>
        NoSuchField,
        
        /// <remarks/>
        NoIDSpecified,
        
        /// <remarks/>
        AlreadyExists,
        
        /// <remarks/>
        ErrorDeleting,
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        ErrorDownloadingFile,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void AttachCompletedEventHandler(object sender, AttachCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void DeleteAttachmentCompletedEventHandler(object sender, DeleteAttachmentCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void DownloadVersionsCompletedEventHandler(object sender, DownloadVersionsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void DownloadLatestCompletedEventHandler(object sender, DownloadLatestCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void UpdateAttachmentCompletedEventHandler(object sender, UpdateAttachmentCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void GetUploadStatusCompletedEventHandler(object sender, GetUploadStatusCompletedEventArgs e);
}

#pragma warning restore 1591
