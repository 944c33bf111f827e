/*
 * Builds a name-keyed table of service descriptions from the Service elements found at any depth
 * under a given element, and looks them up by name.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace RenveRix.common.xml
{
    public class ServicesXml
    {
        private Dictionary <string, Service> _services = new Dictionary<string,Service>();

        public ServicesXml(XmlElement xServices)
        {
            if (xServices != null)
            {
                XmlNodeList list = xServices.GetElementsByTagName("Service");
                foreach (XmlNode node in list)
                {
                    Service objService = new Service((XmlElement)node);
                    // Removing first lets a later Service with the same name replace an earlier
                    // one instead of making Add throw. A Service without a name attribute is
                    // stored under the empty string.
                    if (_services.ContainsKey(objService.Name)) _services.Remove(objService.Name);
                    _services.Add(objService.Name, objService);
                }
            }
        }

        /// <summary>
        /// Returns null for unknown names instead of throwing.
        /// </summary>
        public Service GetService (string srvName)
        {
            if (_services.ContainsKey(srvName)) return _services[srvName];
            else return null;
        }

        //-------------------------------------------------
        //Service class
        //-------------------------------------------------
        public class Service
        {
            public string Name { get; set; }
            public string Uri{ get; set; }
            public string EndPoint { get; set; }
            public string Type { get; set; }
            public enum ServiceType {wcf, oData};

            /// <summary>
            /// A null element leaves all four properties null, and absent attributes become empty
            /// strings. Type keeps the raw text and is not converted to ServiceType here.
            /// </summary>
            public Service(XmlElement xService)
            {
                if (xService != null)
                {
                    Name = xService.GetAttribute("name");
                    Uri = xService.GetAttribute("uri");
                    EndPoint = xService.GetAttribute("EndPoint");
                    Type = xService.GetAttribute("type");
                }
            }
        }
    }
}
