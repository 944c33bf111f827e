using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using CiscoHashCodeHelper.Interfaces;
using ElterixAPI;
using NreAPI;

namespace CiscoHashCodeHelper
{
    /// <summary>
    /// What the helper asks of the host's engine: which devices are Cisco's, their validation
    /// state, the requests sent for them and the service's address.
    /// </summary>
    public class EngineUtils : IEngineUtils
    {
        private const string PRODUCT_TYPE_SYSTEM = "SYSTEM";
        private const string PRODUCT_TYPE_USER = "USER";
        private static readonly XNamespace Ns = Constant.XML.CISCO_RESPONSE_NAMESPACE;
        private static readonly EngineUtils _instance = new EngineUtils();

        public static EngineUtils Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// A list BOM request: the device and its physical descendants, each a line with the
        /// device's Cisco product path, part number, quantity and whether the system chose it.
        /// </summary>
        public string CreateRequestXmlForListBomDevice(Device dev)
        {
            var payload = new XElement(Ns + Constant.XML.PAYLOAD);
            AddListBomLines(dev, payload);
            var request = new XElement(Ns + "CiscoListBomRequest",
                new XElement(Ns + Constant.XML.HEADER, new XElement(Ns + "DeviceName", Convert.ToString(dev.GetPropertyValue("Name"), CultureInfo.InvariantCulture))),
                payload);
            return FixRequest(request.ToString(SaveOptions.DisableFormatting));
        }

        private static void AddListBomLines(Device dev, XElement payload)
        {
            payload.Add(new XElement(Ns + Constant.XML.PRODUCT_LINE_ITEM,
                new XElement(Ns + Constant.XML.LINE_NUMBER, payload.Elements().Count() + 1),
                new XElement(Ns + "ProductName", dev.CatalogNum),
                new XElement(Ns + "Quantity", dev.Int32Quantity),
                new XElement(Ns + Constant.XML.CISCO_PRODUCT_PATH, dev.GetAttribute(Constant.AttributeName.CICSO_PRODUCT_PATH).SafeValue.ToString()),
                new XElement(Ns + Constant.XML.CISCO_PRODUCT_TYPE, dev.IsSystemSelected() ? PRODUCT_TYPE_SYSTEM : PRODUCT_TYPE_USER)));
            foreach (Device son in dev.GetPhysicalChildrenConsideringSystemRelation())
            {
                AddListBomLines(son, payload);
            }
        }

        /// <summary>
        /// The service's address from the WebServiceUrl setting; no user name or password is kept
        /// for it, so the ones given stay.
        /// </summary>
        public bool GetCiscoCredentials(ref string webUrl, ref string userName, ref string passWord, ref int timeOut)
        {
            string url = Properties.Settings.Default.CiscoHashCodeHelper_CiscoICTWebService_ICTWS;
            if (!string.IsNullOrEmpty(url))
            {
                webUrl = url;
            }
            return !string.IsNullOrEmpty(webUrl);
        }

        public List<Device> GetCiscoDevices(IEnumerable devices)
        {
            var ciscoDevices = new List<Device>();
            foreach (object item in devices)
            {
                Device dev = item as Device;
                if (dev != null && dev.IsCiscoDevice())
                {
                    ciscoDevices.Add(dev);
                }
            }
            return ciscoDevices;
        }

        public string GetRequestXmlForDevice(Device dev)
        {
            return FixRequest(dev.GetValidationCheckRequestWS());
        }

        /// <summary>
        /// The Cisco devices under a root: the root itself when it is one, else the first Cisco
        /// devices on each branch below it (their own children go in their requests).
        /// </summary>
        public List<Device> GetScopeCiscoDevices(Device device)
        {
            var ciscoDevices = new List<Device>();
            if (device.IsCiscoDevice())
            {
                ciscoDevices.Add(device);
                return ciscoDevices;
            }
            foreach (Device son in device.GetSons(false))
            {
                ciscoDevices.AddRange(GetScopeCiscoDevices(son));
            }
            return ciscoDevices;
        }

        /// <summary>
        /// Not Cisco: not configurable here. Not valid: not validated. Valid, but its price list,
        /// country or flexible-duration choice changed since: validated with an older library.
        /// </summary>
        public Validation GetValidationStatus(Device dev)
        {
            if (dev == null || !dev.IsCiscoDevice())
            {
                return Validation.NonConfigurable;
            }
            if (!dev.IsDeviceValid())
            {
                return Validation.NotValidated;
            }
            if (!dev.IsPriceListValid() || !dev.IsCountryValid() || !dev.IsFlexFlagValid())
            {
                return Validation.ValidatedWithOldLibrary;
            }
            return Validation.ValidatedWithLatestLibrary;
        }

        public bool IsDevicesPassedValidation(IEnumerable devices)
        {
            foreach (object item in devices)
            {
                if (GetValidationStatus(item as Device) != Validation.ValidatedWithLatestLibrary)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>A request made from a template gets the UCS bundle's default device name.</summary>
        public string FixRequest(string req)
        {
            return req?.Replace(Constant.XML.TEMPLATE_PLACE_TO_BE_REPLACED_BY_DEVICE_NAME, Constant.XML.UCS_BUNDLE_DEFAULT_DEVICE_NAME);
        }
    }
}
