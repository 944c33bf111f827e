using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Request
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoordinateType))]
    public class CoordinateBaseType : IdentificationType
    {

        private DescriptionType[] descriptionField;

        private OpenIDType referenceSystemIDField;

        private OpenIDType verticalReferenceSystemIDField;

        private MeasureType verticalMeasureField;

        private MeasureType latitudeMeasureField;

        private MeasureType longitudeMeasureField;

        private MeasureType verticalAccuracyMeasureField;

        private MeasureType horizontalAccuracyMeasureField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public DescriptionType[] Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public OpenIDType ReferenceSystemID
        {
            get
            {
                return this.referenceSystemIDField;
            }
            set
            {
                this.referenceSystemIDField = value;
            }
        }

        /// <remarks/>
        public OpenIDType VerticalReferenceSystemID
        {
            get
            {
                return this.verticalReferenceSystemIDField;
            }
            set
            {
                this.verticalReferenceSystemIDField = value;
            }
        }

        /// <remarks/>
        public MeasureType VerticalMeasure
        {
            get
            {
                return this.verticalMeasureField;
            }
            set
            {
                this.verticalMeasureField = value;
            }
        }

        /// <remarks/>
        public MeasureType LatitudeMeasure
        {
            get
            {
                return this.latitudeMeasureField;
            }
            set
            {
                this.latitudeMeasureField = value;
            }
        }

        /// <remarks/>
        public MeasureType LongitudeMeasure
        {
            get
            {
                return this.longitudeMeasureField;
            }
            set
            {
                this.longitudeMeasureField = value;
            }
        }

        /// <remarks/>
        public MeasureType VerticalAccuracyMeasure
        {
            get
            {
                return this.verticalAccuracyMeasureField;
            }
            set
            {
                this.verticalAccuracyMeasureField = value;
            }
        }

        /// <remarks/>
        public MeasureType HorizontalAccuracyMeasure
        {
            get
            {
                return this.horizontalAccuracyMeasureField;
            }
            set
            {
                this.horizontalAccuracyMeasureField = value;
            }
        }
    }
}
