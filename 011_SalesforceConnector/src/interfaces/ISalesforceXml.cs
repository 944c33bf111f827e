/*
 * Declares read access to the connector's XML settings: attachment storages by name, custom
 * objects per base object, bulk limits, timeout, landing page and timestamps.
 */
using System;

using System.Collections.Generic;
using static SalesforceConnector.SalesforceXml;
using System.Xml.Serialization;

namespace SalesforceConnector.interfaces
{
    public interface ISalesforceXml
    {
        SortedDictionary<string, AttachObject> Attachments { get; }

        AttachObject GetAttach(string storageName);

        CustomObject GetCustomObject(string baseObjectName, string name);

        SalesforceConsts.CustomObjectType GetCustomObjectType(string baseObjectName, string objectName);

        void Init();

        bool IsXmlContainsNativeLineItems(string objectName);

        int MaxSelectsPerBulk { get; }

        int MaxUpdatesPerBulk { get; }

        int Timeout { get; }

        string UrlLandingPage { get; }

        DateTime LastWriteTime { get; }

        /// <summary>
        /// This is the only settable member; LastWriteTime is read-only.
        /// </summary>
        DateTime LastTimeXmlWasUpdated { get; set; }
    }
}
