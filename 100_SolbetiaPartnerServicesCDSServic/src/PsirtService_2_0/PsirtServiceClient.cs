namespace Solbetia.PartnerServices.CDS.ServiceAgent.PsirtService_2_0 {
    using System.Xml.Serialization;
    using System.Diagnostics;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPSIRT", WrapperNamespace="urn:suta", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getPSIRT_2_0Request {
        #pragma warning disable 1591
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string transactionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("partyReferenceIds")]
        public string[] partyReferenceIds;
        #pragma warning restore 1591
        
        public getPSIRT_2_0Request() {
        }
        
        public getPSIRT_2_0Request(string transactionId, string[] partyReferenceIds) {
            this.transactionId = transactionId;
            this.partyReferenceIds = partyReferenceIds;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPSIRTResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getPSIRT_2_0Response {
        #pragma warning disable 1591
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getPSIRTReturn")]
        public PSIRT[] getPSIRTReturn;
        #pragma warning restore 1591
        
        public getPSIRT_2_0Response() {
        }
        
        public getPSIRT_2_0Response(PSIRT[] getPSIRTReturn) {
            this.getPSIRTReturn = getPSIRTReturn;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPSIRTDetails", WrapperNamespace="urn:suta", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getPSIRTDetails_2_0Request {
        #pragma warning disable 1591
        
        [System.Xml.Serialization.XmlElementAttribute("psirtIds")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string[] psirtIds;
        #pragma warning restore 1591
        
        public getPSIRTDetails_2_0Request() {
        }
        
        public getPSIRTDetails_2_0Request(string[] psirtIds) {
            this.psirtIds = psirtIds;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPSIRTDetailsResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class getPSIRTDetails_2_0Response {
        #pragma warning disable 1591
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getPSIRTDetailsReturn")]
        public PSIRTDetails[] getPSIRTDetailsReturn;
        #pragma warning restore 1591
        
        public getPSIRTDetails_2_0Response() {
        }
        
        public getPSIRTDetails_2_0Response(PSIRTDetails[] getPSIRTDetailsReturn) {
            this.getPSIRTDetailsReturn = getPSIRTDetailsReturn;
        }
    }
}
