/*
 * Maps an XML scorecard reply onto plain classes for XmlSerializer. IPv6ScorecardResponse holds
 * arrays of DeviceDetails, DeviceSummary and ScorecardSummary, one array per element name. Because
 * the arrays use XmlElement, each item appears as a repeated element with that name directly under
 * the response, with no wrapping list element. Every member sets Order, which XmlSerializer
 * demands of all members once any member uses it, and elements are read and written in that order.
 */
using System;
using System.Xml.Serialization;

namespace Solbetia.PartnerServices.CDS.Entities
{
    [Serializable]
    public class IPv6ScorecardResponse
    {
        [XmlElement(ElementName = "deviceIpv6Capable", IsNullable = true, Order = 0)]
        public DeviceDetails[] DeviceIpv6Capable { set; get; }
        [XmlElement(ElementName = "deviceIpv6NotCapable", IsNullable = true, Order = 1)]
        public DeviceDetails[] DeviceIpv6NotCapable { set; get; }
        [XmlElement(ElementName = "deviceSummary", IsNullable = true, Order = 2)]
        public DeviceSummary[] DeviceSummary { set; get; }
        [XmlElement(ElementName = "devicesReqFurAnalysis", IsNullable = true, Order = 3)]
        public DeviceDetails[] DevicesReqFurAnalysis { set; get; }
        [XmlElement(ElementName = "devicesReqUpgrade", IsNullable = true, Order = 4)]
        public DeviceDetails[] DevicesReqUpgrade { set; get; }
        [XmlElement(ElementName = "scorecardSummary", IsNullable = true, Order = 5)]
        public ScorecardSummary[] ScorecardSummary { set; get; }
    }

    [Serializable]
    public class DeviceDetails
    {
        /// <summary>
        /// With IsNullable, a null string is written as an element marked xsi:nil instead of being
        /// left out.
        /// </summary>
        [XmlElement(ElementName = "deviceName", IsNullable = true, Order = 0)]
        public string DeviceName { set; get; }
        [XmlElement(ElementName = "osVersion", IsNullable = true, Order = 1)]
        public string OsVersion { set; get; }
        [XmlElement(ElementName = "productName", IsNullable = true, Order = 2)]
        public string ProductName { set; get; }
        [XmlElement(ElementName = "productType", IsNullable = true, Order = 3)]
        public string ProductType { set; get; }


    }

    [Serializable]
    public class DeviceSummary
    {
        /// <summary>
        /// There is no IsNullable here because an int cannot be null, so deviceCount is always
        /// written, as 0 when unset.
        /// </summary>
        [XmlElement(ElementName = "deviceCount", Order = 0)]
        public int DeviceCount { set; get; }
        [XmlElement(ElementName = "devicePercentage", Order = 1)]
        public float DevicePercentage { set; get; }
        [XmlElement(ElementName = "productName", IsNullable = true, Order = 2)]
        public string ProductName { set; get; }
        [XmlElement(ElementName = "productType", IsNullable = true, Order = 3)]
        public string ProductType { set; get; }

    }

    [Serializable]
    public class ScorecardSummary
    {
        /// <summary>
        /// Property CategoryField maps to the element category, so renaming the property leaves the
        /// XML name unchanged.
        /// </summary>
        [XmlElement(ElementName = "category", IsNullable = true, Order = 0)]
        public string CategoryField { set; get; }
        [XmlElement(ElementName = "deviceCount", Order = 1)]
        public int DeviceCount { set; get; }
        [XmlElement(ElementName = "devicePercentage", Order = 2)]
        public float DevicePercentage { set; get; }
    }
}
