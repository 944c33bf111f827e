using System;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Response
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ConfirmationCodes", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public partial class ConfirmationCodesType
    {
        private CodeType[] processingConfirmationCodeField;

        private ConfirmationCodeType confirmationCodeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ProcessingConfirmationCode")]
        public CodeType[] ProcessingConfirmationCode
        {
            get
            {
                return this.processingConfirmationCodeField;
            }
            set
            {
                this.processingConfirmationCodeField = value;
            }
        }

        /// <remarks/>
        public ConfirmationCodeType ConfirmationCode
        {
            get
            {
                return this.confirmationCodeField;
            }
            set
            {
                this.confirmationCodeField = value;
            }
        }
    }


}
