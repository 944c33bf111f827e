/*
 * Builds Salesforce web addresses from the logged-in session: the instance base URL, per-object
 * key prefixes, and frontdoor links. These links open a record, an object list or a landing page
 * in a browser using the current session id. Init must run before any other member because it
 * supplies the core and creates the caches. The instance prefix and each object's key prefix are
 * fetched once through describe calls on the service manager's client, then cached.
 */
using RenveRix.common.xml;
using SalesforceConnector.interfaces;
using SalesforceConnector.SalesforceWebService;
using System.Collections.Generic;
using System;

namespace SalesforceConnector
{
    public class URLManager : IURLManager
    {

        private SalesforceCore _core;
        private Dictionary<string, string> _baseObjectsPrefix;
        private string _prefix;
        public string Prefix
        {
            get
            {
                if (string.IsNullOrEmpty(_prefix))
                {
                    // An empty result is not cached, so the describe call is repeated on the next
                    // access.
                    _prefix = GetSalesforceURLPrefix();
                }
                return _prefix;
            }
        }
        private string GetSalesforceURLPrefix()
        {

            DescribeSObjectResult[] results = _core.ServiceManager.SFService.describeSObjects(
            new string[] { "Account" });

            string prefix = "";
            // When several results come back, the last one's prefix is kept.
            for (int i = 0; i < results.Length; i++)
            {
                prefix = GetPrefix(results[i].urlDetail.ToString());
            }
            return prefix;


        }
        /// <summary>
        /// Takes the text between the first // and .salesforce.com, matched case-insensitively, so
        /// the host na1.salesforce.com gives na1. A URL lacking .salesforce.com makes IndexOf
        /// return -1 and Substring throw.
        /// </summary>
        internal string GetPrefix(string url)
        {
            int ind = url.IndexOf("//");
            string partialUrl = url.Substring(ind + 2);
            partialUrl = partialUrl.Substring(0, partialUrl.ToLower().IndexOf(".salesforce.com"));
            return partialUrl;
        }
        public URLManager()
        {
        }
        public void Init(SalesforceCore core)
        {
            _core = core;
            _baseObjectsPrefix = new Dictionary<string, string>();
            _prefix = "";
        }
        
        public string BasicUrl {
            get {
                return SalesforceConsts.SfEnvironmentUrl.Instance ?? "https://" + Prefix + ".salesforce.com/";
            }
        }

        public string GetPrefixUrl(string baseObjectName)
        {
            string basicUrl = BasicUrl;
            if (!string.IsNullOrEmpty(baseObjectName))
                return basicUrl + GetBaseObjectPrefixUrl(baseObjectName);
            return "";
        }
        public string GetBaseObjectPrefixUrl(string baseObjectName)
        {
            if (string.IsNullOrEmpty(baseObjectName))
                return "";
            if (_baseObjectsPrefix.ContainsKey(baseObjectName))
                return _baseObjectsPrefix[baseObjectName];
            // Only non-null results are cached, so each object is described at most once after a
            // successful call.
            DescribeSObjectResult res = _core.ServiceManager.SFService.describeSObject(baseObjectName);
            if (res != null)
            {
                _baseObjectsPrefix.Add(baseObjectName, res.keyPrefix);
                return res.keyPrefix;
            }
            return "";
        }

        public string GetBaseObjectSuffixUrl(string baseObjectName)
        {
            string baseObjectPrefixId = GetBaseObjectPrefixUrl(baseObjectName);
            // Key prefix 001 gives 001/o, the object's list page path.
            if (!string.IsNullOrEmpty(baseObjectPrefixId))
                return baseObjectPrefixId + "/o";
            return "";
        }

        public string GetBrowseUrl(string sfObjectId, string baseObjName, string landingPageUrl)
        {
            string objectSuffixUrl = "";
            string sessionId = this._core.ServiceManager.SFService.SessionHeaderValue.sessionId;
            CRMXml SFxml = new CRMXml(_core.SFXmlPath);

            // When the base object has no key prefix, the default base object from the CRM XML at
            // SFXmlPath is used instead.
            if (string.IsNullOrEmpty(GetBaseObjectSuffixUrl(baseObjName)))
            {
                baseObjName = SFxml.DefaultBaseObject.Name;
            }

            // Priority is a landing page first, then a record id, then the base object's list
            // page. For the list page, Quote is mapped to Opportunity and Asset to Account.
            if (!string.IsNullOrEmpty(landingPageUrl))
            {
                if (!landingPageUrl.ToLower().StartsWith("http"))
                    landingPageUrl = "https://" + landingPageUrl;
                objectSuffixUrl = landingPageUrl;
            }
            else
            if (string.IsNullOrEmpty(sfObjectId))
            {
                if (baseObjName == "Quote")
                {
                    objectSuffixUrl = GetBaseObjectSuffixUrl("Opportunity");
                }
                else if (baseObjName == "Asset")
                {
                    objectSuffixUrl = GetBaseObjectSuffixUrl("Account");
                }
                else
                {
                    objectSuffixUrl = GetBaseObjectSuffixUrl(baseObjName);
                }
            }
            else
                objectSuffixUrl = sfObjectId;

            string loginId = BasicUrl + "secur/frontdoor.jsp?sid=" + sessionId;
            string login = BasicUrl + objectSuffixUrl;

            if (!string.IsNullOrEmpty(landingPageUrl))
                login = objectSuffixUrl;

            // The result logs in through frontdoor.jsp with the session id and then goes to
            // retURL. That is either the landing page itself or BasicUrl followed by the suffix.
            return loginId + "&retURL=" + login;
        }

        /// <summary>
        /// A simpler variant of GetBrowseUrl, with no landing page, no default base object and no
        /// Quote or Asset mapping.
        /// </summary>
        public string GetBrowserUrl(string objectId, string baseObjectName)
        {
            string objectSuffixUrl = "";
            if (string.IsNullOrEmpty(objectId))
                objectSuffixUrl = GetBaseObjectSuffixUrl(baseObjectName);
            else
                objectSuffixUrl = objectId;

            string loginId = BasicUrl + "secur/frontdoor.jsp?sid=";
            string login = BasicUrl + objectSuffixUrl;

            return loginId + this._core.ServiceManager.SFService.SessionHeaderValue.sessionId + "&retURL=" + login;
        }

    }
}
