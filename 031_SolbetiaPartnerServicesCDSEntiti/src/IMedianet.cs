/*
 * Defines an XML-serializable device record as an abstract base whose abstract properties carry
 * the element names. MedianetInfo overrides each property with an auto-property, so instances can
 * be created and filled.
 */
using System;
using System.Xml.Serialization;

using Solbetia.PartnerServices.CDS.DTO;

namespace Solbetia.PartnerServices.CDS.Entities
{
    [Serializable]
    public abstract class IMedianetInfo
    {
        [XmlElement("deviceId")]
        public abstract string DeviceId
        {
            get;
            set;
        }

        [XmlElement("focusArea")]
        public abstract FocusArea FocusArea
        {
            get;
            set;
        }

        /// <summary>
        /// The element is named pin rather than after the property. XmlSerializer writes an enum by
        /// its member name, such as Branch.
        /// </summary>
        [XmlElement("pin")]
        public abstract PlaceInNetwork PlaceInNetwork
        {
            get;
            set;
        }
    }

    public class MedianetInfo : IMedianetInfo
    {
        public override string DeviceId
        {
            get;
            set;
        }

        public override FocusArea FocusArea
        {
            get;
            set;
        }

        public override PlaceInNetwork PlaceInNetwork
        {
            get;
            set;
        }
    }
}
