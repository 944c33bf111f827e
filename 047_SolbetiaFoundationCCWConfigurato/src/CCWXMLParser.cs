/*
 * Holds a configuration request and its response as parsed XML and answers questions about them.
 * It finds elements by path, optionally inside a compound path. It works out item and subscription
 * quantities, decides whether the request is a bundle, a plain selections request or an xaas
 * selections request, and gathers the message elements attached to the tree. The communicator
 * passed to the constructor is asked whether OnCheckSupported applies, and it sends requests
 * through GetResponse and GetResponseEx. An empty or failed GetResponse sets hasEmptyResponse,
 * which IsConnectivityIssue reads later. Verify compares a newly built request with a resulting
 * document and, on mismatch, has GenerateErrors fill the violatedErrors document exposed through
 * ViolatedErrorsXML. Most helpers are static and take an element or document, so they also work
 * without an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Foundation.CCWConfigurator.Extensions;
using CoreTags = Solbetia.Foundation.CCWConfigurator.CCWXML.CoreTags;
using CoreAttributes = Solbetia.Foundation.CCWConfigurator.CCWXML.CoreAttributes;
using CoreValues = Solbetia.Foundation.CCWConfigurator.CCWXML.CoreValues;
namespace Solbetia.Foundation.CCWConfigurator
{
    public class CCWXMLParser
    {
        /// <summary>
        /// Parsed request, or null if parsing failed in the constructor; CurrentRequest, IsBundle
        /// and SelectURL dereference it without a check, so they need a successful parse.
        /// </summary>
        protected XDocument currentRequest = null;
        protected XDocument currentResponse = null;
        /// <summary>
        /// Set only when the communicator reports OnCheckSupported and a non-empty intermediate
        /// string was given; when it is set, GenerateErrors and GetElementByPathFromIntermidite
        /// take their intermediate-document branch.
        /// </summary>
        protected XDocument currentIntermidiateResponse = null;
        /// <summary>
        /// Replaced with a new document each time InitViolationErrors runs (from AddError and
        /// GenerateErrors), so messages from an earlier call do not accumulate.
        /// </summary>
        protected XDocument violatedErrors = null;
        /// <summary>
        /// Optional document describing fixed items, read by IsFixedItem and GetBundleName; stays
        /// null when no XML is supplied.
        /// </summary>
        protected XDocument fixedItemsInfo = null;
        /// <summary>
        /// Set to true by GetResponse when a call throws or yields empty output; this class never
        /// clears it again.
        /// </summary>
        protected bool hasEmptyResponse = false;
        protected IBeldeTia communicator = null;
        /// <summary>
        /// The communicator is stored before the try, so it survives a parse failure. The documents
        /// are parsed in the order request, response, intermediate, fixed items, and the empty
        /// catch swallows any exception. A failure on an earlier document therefore leaves every
        /// later field null. A null communicator throws at the OnCheckSupported call inside the
        /// try, which is swallowed the same way and leaves the intermediate and fixed-items
        /// documents unset.
        /// </summary>
        public CCWXMLParser(IBeldeTia communicator,  string reqXML, string respXML, string currentIntermidiateResponseXML, string fixedItemsInfoXML)
        {
            this.communicator = communicator;
            try
            {
                currentRequest = XDocument.Parse(reqXML);
                currentResponse = XDocument.Parse(respXML);
                if (communicator.OnCheckSupported() && !String.IsNullOrEmpty(currentIntermidiateResponseXML))
                    currentIntermidiateResponse = XDocument.Parse(currentIntermidiateResponseXML);
                if (!String.IsNullOrEmpty(fixedItemsInfoXML))
                    fixedItemsInfo = XDocument.Parse(fixedItemsInfoXML);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Text form of GenerateIntermidiateXMLDoc, passing its null result through unchanged.
        /// </summary>
        public static string GenerateIntermidiateXML(IBeldeTia communicator, string reqXML)
        {
            XDocument respDoc = GenerateIntermidiateXMLDoc(communicator, reqXML);
            if (respDoc == null)
                return null;
            return respDoc.ToString();

        }
        /// <summary>
        /// Null-safe version of the communicator check, usable even when the communicator was not
        /// supplied.
        /// </summary>
        public bool OnCheckSupported()
        {
            return communicator!=null && communicator.OnCheckSupported();
        }
        /// <summary>
        /// Parses the request and sets ENDOFCONFIG to FALSE on every SELECTIONS and SELECTIONSGROUP
        /// element at any depth. It then sends the modified text through GetResponseEx with the
        /// label "endConfigFalse" to the URL chosen by GetSelectURL, and parses the returned
        /// output. A false return from the communicator gives null, and the catch turns any
        /// exception into null, including an unparsable request or reply or a null communicator.
        /// </summary>
        public static XDocument GenerateIntermidiateXMLDoc(IBeldeTia communicator, string reqXML)
        {
            try
            {
                XDocument currentRequest = XDocument.Parse(reqXML);
                if (currentRequest != null)
                {
                    foreach (XElement elem in currentRequest.Descendants(CoreTags.SELECTIONS))
                    {
                        elem.SetAttributeValue(CoreAttributes.ENDOFCONFIG, CoreValues.FALSE);
                    }
                    foreach (XElement elem in currentRequest.Descendants(CoreTags.SELECTIONSGROUP))
                    {
                        elem.SetAttributeValue(CoreAttributes.ENDOFCONFIG, CoreValues.FALSE);
                    }
    
                }
                string output = null;
                // The URL is taken from the modified document; the marking only adds attributes,
                // so the root names and the xaasterms header that GetSelectURL inspects are
                // unchanged.
                if (!communicator.GetResponseEx("endConfigFalse", GetSelectURL(currentRequest), currentRequest.ToString(), out output))
                    return null;
                return XDocument.Parse(output);
            }
            catch
            {
                return null;
            }
        }

        public string CurrentRequest
        {
            get { return currentRequest.ToString(); }
        }

        public XDocument CurrentRequestDoc
        {
            get { return currentRequest; }
        }

        public string CurrentResponse
        {
            get { return currentResponse.ToString(); }
        }
        public string IntermidResponse
        {
            get
            {
                // Unlike CurrentRequest and CurrentResponse, this property returns null instead of
                // throwing when the document is absent.
                if (currentIntermidiateResponse == null)
                    return null;
                return currentIntermidiateResponse.ToString();
            }
        }

        public XDocument CurrentResponseDoc
        {
            get { return currentResponse; }
        }

        public XDocument CurrentIntermidiateResponseDoc
        {
            get { return currentIntermidiateResponse; }
        }

        public XDocument ViolatedErrorsXML
        {
            get { return violatedErrors; }
            set { violatedErrors = value; }
        }

        /// <summary>
        /// Element on an XDocument returns only the root element, so this succeeds only when the
        /// request root itself is SELECTIONSGROUP with both a HEADER and a SELECT child. Both
        /// outputs are reset first, so every early false leaves 0 and null. The product name is the
        /// path of the first SELECT child, and the result is true only when that path is non-empty.
        /// </summary>
        public bool GetParamsForBundle(ref string productName, ref int priceListID)
        {
            priceListID = 0;
            productName = null;
            if (currentRequest == null)
                return false;
            XElement sec = currentRequest.Element(CoreTags.SELECTIONSGROUP);
            if (sec == null)
                return false;
            XElement header = sec.Element(CoreTags.HEADER);
            if (header == null)
                return false;
            XElement bundleSelection = sec.Element(CoreTags.SELECT);
            if (bundleSelection == null)
                return false;
            // The price list id is assigned before the name check, so a false return caused by an
            // empty path still carries the parsed id.
            priceListID = header.GetIntNamedValue(CoreTags.PRICE_ID);
            productName = bundleSelection.GetPath();
            return !string.IsNullOrEmpty(productName);

        }
        /// <summary>
        /// Same contract as GetParamsForBundle but for a request whose root is SELECTIONS. It picks
        /// the first direct SELECT child whose path contains ":PRODUCTNAME|" after position 0, so a
        /// path that starts with the marker is rejected.
        /// </summary>
        public bool GetParamsForXASS(ref string productName, ref int priceListID)
        {
            priceListID = 0;
            productName = null;
            if (currentRequest == null)
                return false;
            XElement sec = currentRequest.Element(CoreTags.SELECTIONS);
            if (sec == null)
                return false;
            XElement header = sec.Element(CoreTags.HEADER);
            if (header == null)
                return false;
             XElement bundleSelection = sec.Elements(CoreTags.SELECT).Where(cur =>
                 {
                     string path = cur.GetPath();
                     return (path!=null && path.IndexOf(":PRODUCTNAME|")>0);
                 }).FirstOrDefault();
            if (bundleSelection == null)
                return false;
            priceListID = header.GetIntNamedValue(CoreTags.PRICE_ID);
            string path2 = bundleSelection.GetPath();
            // Keeps only the text after the marker; for example, the path "X:PRODUCTNAME|Widget"
            // gives "Widget", while a path ending right at the marker gives an empty name and a
            // false result.
            productName = path2.Substring(path2.IndexOf(":PRODUCTNAME|") + ":PRODUCTNAME|".Length);
            return !string.IsNullOrEmpty(productName);

        }

        /// <summary>
        /// The search root is the element's compound from GetCompound when no compound path is
        /// given, otherwise the element found by that path. Every ITEM below the root is kept when
        /// MatchNotEqualPath accepts it, so an item whose path equals the given path exactly is
        /// never included. An unresolved root yields an empty list.
        /// </summary>
        public static IEnumerable<XElement> GetRelatedItems(XElement elem, String path, string compoundPathPath)
        {
            XContainer root = String.IsNullOrEmpty(compoundPathPath) ? elem.GetCompound() : GetElementByPathFromGivenContainer(elem, compoundPathPath);
            if (root == null)
                return new List<XElement>();
            return root.Descendants(CoreTags.ITEM).Where(item => MatchNotEqualPath(path, item));
        }
        /// <summary>
        /// When the resolved root is itself a SELECT, this moves up to its parent, so a later
        /// Descendants search also covers that SELECT's siblings.
        /// </summary>
        public static XContainer GetRelevantRootForSelect(XElement elem, string compoundPath)
        {
            XContainer relevantRoot = GetRelevantRoot(elem, compoundPath);
            if (relevantRoot == null)
                return null;
            if (relevantRoot is XElement && ((XElement)relevantRoot).Name == CoreTags.SELECT)
                relevantRoot = ((XElement)relevantRoot).Parent;
            return relevantRoot;
        }
        /// <summary>
        /// bTakePathEqual adds SELECT elements whose path equals the given path exactly, which
        /// MatchNotEqualPath alone always rejects.
        /// </summary>
        public IEnumerable<XElement> GetRelatedItemsForSelect(XElement elem, String path, string compoundPathPath, bool bTakePathEqual)
        {
            XContainer root = GetRelevantRootForSelect(elem, compoundPathPath);
            if (root == null)
                return new List<XElement>();
            return root.Descendants(CoreTags.SELECT).Where(item => (bTakePathEqual && (item.GetPath() == path)) || MatchNotEqualPath(path, item));
        }
        public static XContainer GetRelevantRoot(XElement elem, string compoundPathPath)
        {
            return (String.IsNullOrEmpty(compoundPathPath)) ? elem.GetCompound() : GetElementByPathFromGivenContainer(elem, compoundPathPath);
        }
        public XElement GetPhysicalRoot()
        {
            return GetPhysicalRoot(currentResponse);
        }

        public XElement GetPhysicalRootForIntermidate()
        {
            return GetPhysicalRoot(currentIntermidiateResponse);
        }
        /// <summary>
        /// Returns the first MAJORLINE descendant in document order, or null when the document is
        /// absent or has none.
        /// </summary>
        public XElement GetPhysicalRoot(XDocument doc)
        {
            if (doc == null)
                return null;
            IEnumerable<XElement> elementCollection = doc.Descendants(CoreTags.MAJORLINE);
            if (elementCollection == null || elementCollection.Count() == 0)
                return null;
            return elementCollection.First();
        }
        /// <summary>
        /// With a compound path, this finds that element anywhere in the document and climbs from
        /// it, itself included, to the nearest SELECTIONS ancestor, returning null if there is
        /// none. Without a compound path, the order of preference is: a root named SELECTIONSGROUP
        /// or SELECTIONS, then the first SELECTIONSGROUP descendant, then the first SELECTIONS
        /// descendant, else null.
        /// </summary>
        public static XElement GetSelectionRoot(XDocument doc, string compoundPath)
        {
            XElement sel = null;
            if (!String.IsNullOrEmpty(compoundPath))
            {
                XElement compoundElem = GetElementByPathFromGivenContainer(doc, compoundPath);
                if (compoundElem == null)
                    return null;
                XElement current = compoundElem;
                while (current != null)
                {
                    if (current.Name == CoreTags.SELECTIONS)
                        break;
                    current = current.Parent;
                }
                return current;
            }

            sel = null;

            if (doc.Root.Name == CoreTags.SELECTIONSGROUP || doc.Root.Name == CoreTags.SELECTIONS)
                return doc.Root;
            try
            {
                if (doc.Descendants(CoreTags.SELECTIONSGROUP).Count() > 0)
                    sel = doc.Descendants(CoreTags.SELECTIONSGROUP).First();
            }
            catch
            {
            }

            if (sel == null)
            {
                try
                {
                    // First throws when there is no SELECTIONS element; the catch leaves sel null,
                    // so the method returns null.
                    sel = doc.Descendants(CoreTags.SELECTIONS).First();
                }
                catch
                {
                }
            }

            return sel;
        }

        /// <summary>
        /// Works only for bundle requests. The loop moves to the parent before testing, so it finds
        /// the nearest SELECTIONS strict ancestor of elem, never elem itself. The result is the
        /// path of that container's first direct SELECT child whose path contains "#", or null at
        /// any missing step.
        /// </summary>
        public string GetCompoundPathFromSelect(XElement elem)
        {
            if (elem == null)
                return null;
            if (!IsBundle)
                return null;
            XElement containerElem = elem;
            while (containerElem != null)
            {
                containerElem = containerElem.Parent;
                if (containerElem != null && containerElem.Name == CoreTags.SELECTIONS)
                    break;

            }
            if (containerElem == null)
                return null;
            XElement bundleSelect = containerElem.Elements(CoreTags.SELECT).Where(cur =>
            {
                string path = cur.GetPath();
                return (path != null && path.Contains("#"));
            }).FirstOrDefault();
            if (bundleSelect == null)
                return null;
            return bundleSelect.GetPath();

        }
        public XElement GetElementByPath(string path, string compoundPath)
        {
            return GetElementByPath(currentResponse, path, compoundPath);
        }
        /// <summary>
        /// Falls back to the final response when no intermediate document was parsed.
        /// </summary>
        public XElement GetElementByPathFromIntermidite(string path, string compoundPath)
        {
            if (currentIntermidiateResponse != null)
                return GetElementByPath(currentIntermidiateResponse, path, compoundPath);
            return GetElementByPath(currentResponse, path, compoundPath);
        }
        /// <summary>
        /// Resolves the compound path first and then searches for the path beneath it. If the
        /// compound element is not found, the second call receives a null container, its
        /// Descendants call throws inside its own try, and the result is null.
        /// </summary>
        public static XElement  GetElementByPath(XDocument doc,  string  path, string compoundPath)
        {
            XContainer currentRoot = null;
            if (String.IsNullOrEmpty(compoundPath))
                currentRoot = doc;
            else
                currentRoot = GetElementByPathFromGivenContainer(doc, compoundPath);
            return GetElementByPathFromGivenContainer(currentRoot, path);
        }
        /// <summary>
        /// Differs from GetElementByPath: once the compound element is found, the search starts at
        /// its parent, so the compound element's siblings are covered too. When type is non-empty,
        /// only elements whose SELECTION_TYPE equals it match.
        /// </summary>
        public static XElement GetElementByPathFromRequest(XDocument doc, string path, string compoundPath, string type)
        {
            XContainer currentRoot = String.IsNullOrEmpty(compoundPath) ? ( XContainer )doc : ( XContainer ) GetElementByPathFromGivenContainer(doc, compoundPath);
            if (currentRoot is XElement)
                currentRoot = currentRoot.Parent;
            return GetElementByPathFromGivenContainer(currentRoot, path, type);

        }
   
        
        /// <summary>
        /// Builds a comparison path by replacing the last occurrence of the element's own name in
        /// its path with the REDUNDENT_ITEM value. For example, the path "P:1:Disk" with name
        /// "Disk" and value "Spare" gives "P:1:Spare". The result is false when the path is null or
        /// the name is missing or sits at position 0. Otherwise it is true when any related item
        /// matching that path, by the wildcard rule in MatchNotEqualPath, is a redundant instance.
        /// </summary>
        public static bool RedundencyHasBeenAttached(XElement elem)
        {
            string path = elem.GetPath();
            string redundentItemPath = elem.GetNamedValue(CoreTags.REDUNDENT_ITEM);
            if (path == null)
                return false;
            int nameIndex = path.LastIndexOf(elem.GetName());
            if (nameIndex <= 0)
                return false;
            string compare = path.Substring(0, nameIndex) + redundentItemPath;
            return GetRelatedItems(elem, compare, null).Where((elem1)=>
                {
                    return IsRedundentInstanse(elem1);
                }).Count() > 0;

        }
        /// <summary>
        /// Looks exactly two levels up and is true only when that grandparent's REDUNDANT named
        /// value equals TRUE; a missing parent or grandparent gives false.
        /// </summary>
        public static bool IsRedundentInstanse(XElement elem)
        {
            bool bRedundent = false;
            XElement parent = elem.Parent;
            if (parent!=null)
            {
                parent = parent.Parent;
                if (parent != null)
                {
                    bRedundent = parent.GetNamedValue(CoreTags.REDUNDANT) == CoreValues.TRUE;
                }
            }
            return bRedundent;
        }
        /// <summary>
        /// The container itself is checked first, and only when it is an XElement. If its path
        /// matches but its SELECTION_TYPE differs from a requested type, null is returned without
        /// searching its descendants. Otherwise the first descendant in document order with the
        /// same path, and the same type when one is given, is returned. Any exception, including a
        /// null container, yields null.
        /// </summary>
        public static XElement GetElementByPathFromGivenContainer(XContainer container, string path, string type = null)
        {
            if (container is XElement && ((XElement)container).GetPath() == path)
            {
                if (!String.IsNullOrEmpty(type))
                    if (((XElement)container).GetNamedValue(CoreTags.SELECTION_TYPE) != type)
                        return null;
                return (XElement)container;
            }
                
            try
            {
                foreach (XElement elem in container.Descendants().Where((elem)=>
                {
                    return ((elem.GetPath()==path) && (String.IsNullOrEmpty(type)||(elem.GetNamedValue(CoreTags.SELECTION_TYPE)==type)));
                }))
                {
                    return elem;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Accepts an element only when its path differs from the given path and the given path
        /// contains ":-1:" after position 0. The element path must then start with the text before
        /// the marker, and its text after the next ":" must equal the text after the marker.
        /// Example: for the given path "A:-1:B", the element path "A:3:B" starts with "A", the
        /// search for ":" from index 2 finds index 3, and the substring from 4 is "B", so the
        /// result is true.
        /// </summary>
        public static bool MatchNotEqualPath(string path, XElement elem)
        {
            string elemPath = elem.GetPath();
            bool bRet = false;
            if (elemPath != path)
            {
                if (path == null)
                    return false;
                int replaceMentIndex = path.IndexOf(":-1:");
                if (replaceMentIndex > 0)
                {
                    string begin = path.Substring(0, replaceMentIndex);
                    string end = path.Substring(replaceMentIndex+  ":-1:".Length);
                    if (elemPath.IndexOf(begin) == 0 && elemPath.Length > (begin.Length+1))
                    {
                        // Searching from begin.Length+1 skips the colon that directly follows the
                        // prefix, so the next colon found is the one ending the instance segment.
                        int posOfSeparator = elemPath.IndexOf(":", begin.Length+1);
                        if (posOfSeparator > 0 && posOfSeparator < elemPath.Length - 1)
                        {
                            bRet = (elemPath.Substring(posOfSeparator + 1) == end);
                        }
                    }

                }
            }
            return bRet;
        }
        /// <summary>
        /// Counts system quantity as well as user quantity; GetItemQty and Verify use this form.
        /// </summary>
        public static int GetItemQtySingleForConfig(XElement elem)
        {
            return GetItemQtySingle(elem, true);
        }
        /// <summary>
        /// errorCode is cleared first. From the first HEADER in the response, the "code" attribute
        /// of its "message" child becomes the error code, and the value of that message's "text"
        /// child is returned. Any missing step gives an empty string, with errorCode left as far as
        /// it got.
        /// </summary>
        public string GetGlobalDisclaimer(ref  string errorCode)
        {
            errorCode = String.Empty;
            if (currentResponse == null)
                return String.Empty;
            IEnumerable<XElement> headerElements = currentResponse.Descendants(CoreTags.HEADER);
            if (headerElements != null && headerElements.Count() > 0)
            {
                XElement messageElem = headerElements.First().Element("message");
                if (messageElem != null)
                {
                    XAttribute codeAttr = messageElem.Attribute("code");
                    if (codeAttr != null)
                        errorCode = codeAttr.Value;
                    XElement textElem = messageElem.Element("text");
                    if (textElem != null)
                        return textElem.Value;
                }
                
            }
            return String.Empty;
        }

        /// <summary>
        /// Null gives 0, and a subscription SKU is delegated to GetSubscriptionQty. Otherwise the
        /// result is the user quantity plus, when useSystem is set, the system quantity, with each
        /// negative value counted as zero. For example, user 2 and system -1 with useSystem give 2
        /// + 0 = 2.
        /// </summary>
        public static int GetItemQtySingle(XElement elem, bool useSystem = false)
        {
            if (elem == null)
                return 0;
            if (IsSubscription(elem))
                return GetSubscriptionQty(elem);
            int userQty = elem.GetUserQty() > 0 ? elem.GetUserQty() : 0;
            int systemQty = useSystem ? (elem.GetSystemQty() > 0 ? elem.GetSystemQty() : 0) : 0;
            return userQty + systemQty;
        }
        public static bool IsSubscription(XElement elem)
        {
            // A subscription is a SKU element whose direct parent is a SUBSCRIPTIONBAND.
            return (elem.Name == CoreTags.SKU && elem.Parent != null && elem.Parent.Name == CoreTags.SUBSCRIPTIONBAND);
        }
        /// <summary>
        /// Called only after IsSubscription, so the parent is known to exist. The duration of the
        /// SELECTEDSERVICESKU under the grandparent service node is returned only when it lies
        /// within the SKU's flex min and max, inclusive. For example, min 12, max 36 and duration
        /// 48 give 0.
        /// </summary>
        static private int GetSubscriptionQty(XElement elem)
        {
            XElement serviceNode = elem.Parent.Parent;
            if (serviceNode == null)
                return 0;
            XElement selectedSKUNode = serviceNode.Element(CoreTags.SELECTEDSERVICESKU);
            if (selectedSKUNode == null)
                return 0;
            int min;
            int max;
            elem.GetFlexMinMaxForSubscription(out min, out max);
            int retQty = selectedSKUNode.GetDuration();
            if (retQty < min || retQty > max)
                return 0;
            return retQty;

        }
        /// <summary>
        /// When the element sits directly under a CATEGORY, this adds the configured quantities of
        /// all related items matching its path by the wildcard rule. For example, an element with
        /// quantity 1 and two matching items with 2 each gives 5. Otherwise it returns the
        /// element's own quantity.
        /// </summary>
        public static int GetItemQty(XElement elem)
        {
            if (elem == null)
                return 0;
            int retQty = GetItemQtySingleForConfig(elem);
            string path = elem.GetPath();
            if (elem.Parent != null && elem.Parent.Name == CoreTags.CATEGORY)
            {
                foreach (XElement elem1 in GetRelatedItems(elem, path, null))
                {
                    retQty += GetItemQtySingleForConfig(elem1);
                }
            }
            return retQty;
        }

        /// <summary>
        /// A selected element stands for itself; otherwise its physical items are the related items
        /// matching its path.
        /// </summary>
        static private IEnumerable<XElement> GetPhysicalItemsForOption(XElement elem)
        {
            IEnumerable<XElement> items = null;
            if (elem.GetIsSelected())
            {
                try
                {
                    items = new List<XElement>();
                    ((List<XElement>)items).Add(elem);
                }
                catch
                {
                }
            }
            else
                items = GetRelatedItems(elem, elem.GetPath(), null);
            return items;            
        }

        /// <summary>
        /// First throws on an empty sequence and the catch turns that into null, so no matching
        /// item and a failed lookup look the same to callers.
        /// </summary>
        private XElement GetFirstPhysicalItemsForOption(XElement elem)
        {
            try
            {
                IEnumerable<XElement> items = GetPhysicalItemsForOption(elem);
                if (items != null)
                    return items.First();
            }
            catch
            {
            }
            return null;

        }
        /// <summary>
        /// A lookup is attempted only for elements under a single class or already selected; all
        /// other elements give null.
        /// </summary>
        public XElement FindExistingForChangeQty(XElement elem)
        {
            XElement existingItem = null;
            if (elem.IsUnderSingleClass() || elem.GetIsSelected())
            {
                existingItem = GetFirstPhysicalItemsForOption(elem);
            }
            return existingItem;
        }

        /// <summary>
        /// Passes the communicator's result through unchanged, even when the output is empty; an
        /// empty output or an exception only sets hasEmptyResponse. On an exception the output is
        /// set to an empty string and the call returns false.
        /// </summary>
        public bool GetResponse (string subURL, string input, out string output)
        {
            try
            {
                bool ret = communicator.GetResponse( subURL, input, out output);
                if (String.IsNullOrEmpty(output))
                    hasEmptyResponse = true;
                return ret;
            }
            catch
            {
                output = string.Empty;
                hasEmptyResponse = true;
                return false;
            }

        }

        /// <summary>
        /// True when the request root is SELECTIONSGROUP or has a direct SELECTIONSGROUP child;
        /// this matches IsBundleReq for the stored request.
        /// </summary>
        public bool IsBundle
        {
            get
            {
                return (currentRequest.Root.Name == CoreTags.SELECTIONSGROUP ||
                        currentRequest.Root.Element(CoreTags.SELECTIONSGROUP) != null);
            }
        }

      
       
      

        /// <summary>
        /// Same choice as GetSelectURL, made for the stored request: bundles take precedence over
        /// the xaas check.
        /// </summary>
        protected string SelectURL
        {
            get
            {
                if (!IsBundle)
                {
                    return ISXAASSelections(currentRequest)? "/xaasselections":"/selections";
                }
                return "/selectionsgroup";
            }
        }
        public static bool IsBundleReq(XDocument currentRequestDoc)
        {
            return (currentRequestDoc.Root.Name == CoreTags.SELECTIONSGROUP || currentRequestDoc.Root.Element(CoreTags.SELECTIONSGROUP) != null);
        }
        public static string GetSelectURL(XDocument currentRequestDoc)
        {
            if (!IsBundleReq(currentRequestDoc))
            {
                return ISXAASSelections(currentRequestDoc) ? "/xaasselections" : "/selections";
            }
            return "/selectionsgroup";
        }

        public bool ISXAAS
        {
            get
            {
                return currentRequest != null && ISXAASSelections(currentRequest);
            }
        }

        /// <summary>
        /// Uses the root when it is SELECTIONS, otherwise the root's direct SELECTIONS child, and
        /// returns true only when that element's HEADER has an "xaasterms" child; the
        /// null-conditional covers a missing HEADER.
        /// </summary>
        public static bool ISXAASSelections(XDocument currentRequestDoc)
        {
            XElement elem = (currentRequestDoc.Root.Name == CoreTags.SELECTIONS) ? currentRequestDoc.Root : currentRequestDoc.Root.Element(CoreTags.SELECTIONS);
            if (elem == null)
                return false;
            return (elem.Element(CoreTags.HEADER)?.Element("xaasterms")!=null);
       }

        public static XElement GeServiceBandNode(XElement element,  string serviceLevel)
        {
            XElement serviceNode = element.GetServiceNodeByServiceLevel(serviceLevel);
            if (serviceNode == null)
                return null;
            return serviceNode.Element(CoreTags.SUBSCRIPTIONBAND);
        }
        /// <summary>
        /// Returns null rather than an empty sequence when no band is found, so callers must check
        /// before enumerating.
        /// </summary>
        public static IEnumerable<XElement> GetServiceSKUNodes(XElement element, string serviceLevel)
        {
            XElement serviceNode = GeServiceBandNode(element, serviceLevel);
            if (serviceNode == null)
                return null;
            return serviceNode.Elements(CoreTags.SKU);
        }
        /// <summary>
        /// True for a MAJORLINE with no CLASS or OPTION children, or for an ITEM that
        /// IsUnderHybridInstanse accepts; everything else is false.
        /// </summary>
        public static bool IsEditableQtyInTree(XElement element)
        {
            if (element.Name == CoreTags.MAJORLINE)
            {
                IEnumerable<XElement> delElements = element.Elements().Where(elem => elem.Name == CoreTags.CLASS || elem.Name == CoreTags.OPTION);
                if (delElements == null || delElements.Count() == 0)
                    return true;
            }
            if (IsUnderHybridInstanse(element))
                return true;
            return false;
        }

        /// <summary>
        /// Two nulls count as the same parent and one null does not; the same holds for the message
        /// parents from GetMessageParent. After that, the PATH named values of the two parents must
        /// be equal, and the compound paths compared on the last line must also match.
        /// </summary>
        static private bool IsUnderSameParent(XElement thisElem, XElement thatElem)
        {
            if (thisElem == null || thatElem == null)
                return thisElem == thatElem;
            XElement thisMessageElem = GetMessageParent(thisElem);
            XElement thatMessageElem = GetMessageParent(thatElem);
            if (thisMessageElem == null || thatMessageElem == null)
                return thisMessageElem == thatMessageElem;
            string thisPath = thisMessageElem.GetNamedValue(CoreTags.PATH);
            string thatPath = thatMessageElem.GetNamedValue(CoreTags.PATH);
            if (thisPath != thatPath)
                return false;
            return (thisMessageElem.GetCompoundPath() == thatElem.GetCompoundPath());
        }

        /// <summary>
        /// Because InitViolationErrors starts a new document, each call leaves exactly one ERROR
        /// message holding msg and discards any earlier content.
        /// </summary>
        public void AddError(string msg)
        {
            XElement violationElements = InitViolationErrors();
            if (violationElements != null)
                violationElements.Add(new XElement("message", new XAttribute("type", "ERROR"), new XElement("text") { Value = msg }));
        }
        
        /// <summary>
        /// Returns the ERROR messages of doc that have a non-empty value and no counterpart in the
        /// current response with the same "text" named value under the same parent per
        /// IsUnderSameParent. It returns null when doc is null, when nothing new is found, or when
        /// an exception is thrown, for example with no current response.
        /// </summary>
        private IEnumerable<XElement> DiffErrors(XDocument doc)
        {
            if (doc == null)
                return null;
            try
            {
                IEnumerable<XElement> currentErrors = GetMessagesByType(currentResponse, "ERROR");
                IEnumerable<XElement> thatErrors = GetMessagesByType(doc, "ERROR");
                if (currentErrors != null && thatErrors != null)
                {
                    List<XElement> newErrors = new List<XElement>();
                    foreach (XElement item in thatErrors)
                    {
                        if (!String.IsNullOrEmpty(item.Value))
                        {
                            IEnumerable<XElement> exists = currentErrors.Where(msg => ((msg.GetNamedValue("text") == item.GetNamedValue("text")) && IsUnderSameParent(msg, item)));

                            if (exists == null || exists.Count() == 0)
                            {
                                newErrors.Add(item);
                            }
                        }
                    }
                    if (newErrors.Count != 0)
                        return newErrors;

                }




            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Creates a new document with an XML declaration and an empty "violationErrors" root,
        /// stores it in violatedErrors and returns the root for callers to fill.
        /// </summary>
        private XElement InitViolationErrors()
        {
            XElement violationElements = new XElement("violationErrors");
            violatedErrors = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                    violationElements);
            return violationElements;
        }
        /// <summary>
        /// Collects the element's direct "message" children. When there are none and its "error"
        /// attribute equals TRUE, it collects the "message" children of its OPTION children
        /// instead. The result is always a list, empty rather than null.
        /// </summary>
        public static List<XElement> GetMessages(XElement elem)
        {
            List<XElement> messages = new List<XElement>();
            IEnumerable<XElement> xmlMessages = elem.Elements("message").Select(item => item);
            if ((xmlMessages == null || xmlMessages.Count() == 0))
            {
                XAttribute errorAttr = elem.Attribute("error");
                if (errorAttr != null && errorAttr.Value == CoreValues.TRUE)
                {
                    xmlMessages = elem.Elements(CoreTags.OPTION).Select(item => item).Elements("message").Select(item1 => item1);
                }
            }
            if (xmlMessages != null)
            {
                foreach (XElement msg in xmlMessages)
                {
                    if (messages == null)
                        messages = new List<XElement>();
                    messages.Add(msg);
                }
            }
            return messages;

        }

        /// <summary>
        /// Messages under a HEADER or under an unrecognised parent give null, and a CLASS parent is
        /// returned as is. For an INSTANCE parent, the ITEM inside its CATEGORY child is returned;
        /// a missing CATEGORY throws inside the try and gives null, and a missing ITEM also gives
        /// null.
        /// </summary>
        public static XElement GetMessageParent(XElement elem)
        {
            XElement retElem = elem.Parent;
            if (retElem == null)
                return null;
            if (retElem.Name == CoreTags.HEADER)
                return null;

            if (retElem.Name == CoreTags.INSTANCE)
            {
                try
                {
                    retElem = retElem.Element(CoreTags.CATEGORY).Element(CoreTags.ITEM);
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                if (retElem.Name == CoreTags.CLASS)
                    return retElem;
                else
                    return null;
            }
            return retElem;

        }

        public static IEnumerable<XElement> GetMessageCollection(XDocument doc)
        {
            if (doc == null)
                return null;
            return doc.Descendants("message");

        }

        /// <summary>
        /// Returns the element's own messages, per GetMessages, followed by the messages of the
        /// first HEADER in its document. If the header lookup fails, for example with no HEADER or
        /// no owning document, only the element's own messages are returned.
        /// </summary>
        public static List<XElement> GetMessageCollection(XElement xmlElem)
        {

            if (xmlElem == null)
                return null;
            List <XElement> globalCollection = null;
            try
            {
                globalCollection = GetMessages(xmlElem.Document.Descendants(CoreTags.HEADER).First());
            }
            catch
            {
            }
            List<XElement> elementCollection = GetMessages(xmlElem);
            if (elementCollection == null)
                elementCollection = globalCollection;
            else if (globalCollection != null)
                elementCollection.AddRange(globalCollection);
            return elementCollection;
        }

        /// <summary>
        /// Finds "set" descendants whose name attribute in the targetNS namespace is "pricinginfo",
        /// takes each one's PricingLineBean child, and keeps those with an "errorMsg" child. The
        /// result is materialised as a list so that later enumeration does not repeat the query.
        /// </summary>
        public static IEnumerable<XElement> GetPricingErrorCollection(XContainer xmlElem)
        {

            if (xmlElem == null)
                return null;
            XNamespace targetNS = "urn:q4fy14";
            return xmlElem.Descendants("set").Where(cur =>
            {
                XAttribute name = cur.Attribute(targetNS + "name");
                return name != null && name.Value == "pricinginfo";
            }).Select(cur =>
            {
                return cur.Element("PricingLineBean");
            }).Where(cur =>
            {
                return cur != null && cur.Element("errorMsg") != null;
                
            }).ToList() ;
        }

        /// <summary>
        /// Checks every SELECTIONS element of the new request against doc, and any failure returns
        /// false at once. SYSTEM selects are skipped. Every other select must exist in doc under
        /// the compound path. For USER selects, the requested QUANTITY must not exceed the user
        /// quantity found in doc. A requested REDUNDANCY of TRUE needs a "hasredundancy" child on
        /// the element found in doc.
        /// </summary>
        public bool VerifyQtyAndRedundency(XDocument newRequest, XDocument doc)
        {
            foreach (XElement rootSel in newRequest.Descendants(CoreTags.SELECTIONS))
            {
                // Reset for each SELECTIONS element, so each one takes its own compound path.
                string compoundPath = string.Empty;
                IEnumerable<XElement> requestedSelect = rootSel.Elements(CoreTags.SELECT);
                if (requestedSelect != null)
                {

                    foreach (XElement selectElem in requestedSelect)
                    {
                        // For bundles, the compound path is taken from the first select of this
                        // SELECTIONS element before the SYSTEM check, so even a skipped SYSTEM
                        // select can supply it.
                        if (String.IsNullOrEmpty(compoundPath))
                        {
                            if (IsBundle)
                                compoundPath = selectElem.GetPath();
                        }
                        string selectType = selectElem.GetNamedValue(CoreTags.SELECTION_TYPE);
                        if (selectType == CoreValues.SYSTEM) continue;
                        XElement compareElem = GetElementByPath(doc, selectElem.GetPath(), compoundPath);
                        if (compareElem == null)
                        {
                            return false;
                        }
                        int reqQty = selectElem.GetIntNamedValue(CoreTags.QUANTITY);
                        if (selectType == CoreValues.USER)
                        {
                            if (reqQty > compareElem.GetUserQty())
                            {
                                return false;

                            }
                        }
                        XElement reqRedundElem = selectElem.Element(CoreTags.REDUNDANCY);
                        if (reqRedundElem != null && reqRedundElem.Value == CoreValues.TRUE)
                        {
                            if (compareElem.Element("hasredundancy") == null)
                            {
                                return false;
                            }
                        }


                    }
                }
            }
            return true;
        }

        /// <summary>
        /// First requires the element at path in doc to have exactly qty as its user plus system
        /// quantity; for example, a request for 3 matches user 2 plus system 1. The broader
        /// per-select check runs only if that passes. On any failure, violatedErrors is rebuilt
        /// from GenerateErrors before false is returned.
        /// </summary>
        public bool Verify(XDocument newRequest, XDocument doc, string path, string compoundPath,  int qty, ref string err)
        {
            bool bRest = GetItemQtySingleForConfig(GetElementByPath(doc, path, compoundPath)) == qty;
            if (bRest)
                bRest = VerifyQtyAndRedundency(newRequest,  doc);
            if (!bRest)
            {
                GenerateErrors(newRequest, doc);
            }
            return bRest;
        }


        /// <summary>
        /// Always starts a new violatedErrors document, so even a false return leaves an empty
        /// "violationErrors" root. With an intermediate response and OnCheckSupported, it
        /// regenerates the intermediate document from the new request and uses its
        /// INCORRECT_SELECTION messages; otherwise it uses the ERROR messages that are new in doc
        /// compared with the current response. The result is false only when no message source
        /// could be obtained, so an empty source still gives true.
        /// </summary>
        public bool GenerateErrors(XDocument newRequest, XDocument doc)
        {
            XElement violationElements = InitViolationErrors();
            if (violationElements == null)
                return false;
            IEnumerable<XElement> Messages = null;
            if (currentIntermidiateResponse!=null && communicator.OnCheckSupported())
            {
                XDocument intermidDoc = GenerateIntermidiateXMLDoc(communicator, newRequest.ToString());
                if (intermidDoc != null)
                    Messages = GetMessagesByType(intermidDoc, "INCORRECT_SELECTION");
            }
            else
            {
                Messages = DiffErrors(doc);
            }
            if (Messages == null)
                return false;
            foreach (XElement elem in Messages)
            {
                // The XElement copy constructor clones each message, so adding it here does not
                // move it out of the source document.
                XElement errElem = new XElement(elem);
                violationElements.Add(errElem);
            }
            return true;
        }

        /// <summary>
        /// Keeps only "message" descendants that have a TYPE attribute equal to type; messages
        /// without the attribute are ignored.
        /// </summary>
        static private IEnumerable<XElement> GetMessagesByType( XDocument intermidDoc, string type)
        {
            return intermidDoc.Descendants("message").Where((elm) => ((elm.Attribute(CoreAttributes.TYPE) != null) && (elm.Attribute(CoreAttributes.TYPE).Value == type)));
        }

        /// <summary>
        /// True only when the class found by GetClass has a TYPE attribute equal to MULTIPLE; no
        /// class or no attribute gives false.
        /// </summary>
        public static bool IsUnderMultipleClass(XElement elem)
        {
            XElement classParent = elem.GetClass();
            if (classParent != null)
            {
                XAttribute typeAttr = classParent.Attribute(CoreAttributes.TYPE);
                if (typeAttr == null)
                    return false;
                return (typeAttr.Value == CoreValues.MULTIPLE);
            }
            return false;
        }

        public static bool IsUnderHybridClass(XElement elem)
        {
            XElement classParent = elem.GetClass();
            if (classParent != null)
            {
                XAttribute typeAttr = classParent.Attribute(CoreAttributes.TYPE);
                if (typeAttr == null)
                    return false;
                return (typeAttr.Value == CoreValues.HYBRID);
            }
            return false;
        }
        /// <summary>
        /// Builds a path with the second-to-last colon segment replaced by "-1". For example,
        /// "A:B:2:X" has its last colon at 5 and the previous one at 3, giving "A:B:-1:X". That
        /// element is looked up in the element's own document, and the result is true when it lies
        /// under a hybrid class. A compound path equal to the element's own path is treated as
        /// empty, so the search starts at the document.
        /// </summary>
        public static bool IsUnderHybridInstanse(XElement elem)
        {
            if (elem.Name != CoreTags.ITEM)
                return false;
            string path = elem.GetPath();
            if (String.IsNullOrEmpty(path))
                return false;
            int mainItemPos = path.LastIndexOf(":");
            if (mainItemPos <= 1)
                return false;
            int instanceNumberPos = path.Substring(0, mainItemPos).LastIndexOf(":");
            if (instanceNumberPos <= 1)
                return false;
            string classPath = path.Substring(0, instanceNumberPos + 1) + "-1" + path.Substring(mainItemPos);
            string compoundPath = elem.GetCompoundPath();
            if (compoundPath == path)
              compoundPath = String.Empty;
            XElement classElem = GetElementByPath(elem.Document, classPath, compoundPath);
            if (classElem == null)
                return false;
            return IsUnderHybridClass(classElem);
        }
        /// <summary>
        /// Requires an ITEM directly under a CATEGORY directly under an INSTANCE. It then looks for
        /// a CLASS sibling of the instance with the same path, and returns true when that class's
        /// TYPE is HYBRID or MULTIPLE.
        /// </summary>
        public static bool IsUnderHybridAndMultipeInstanse(XElement elem)
        {
            if (elem.Name != CoreTags.ITEM)
                return false;
            XElement instElem = elem.Parent;
            if (instElem == null || instElem.Name != CoreTags.CATEGORY)
                return false;
            instElem = instElem.Parent;
            if (instElem == null || instElem.Name != CoreTags.INSTANCE)
                return false;
            string path =  instElem.GetPath();
            instElem = instElem.Parent;
            if (instElem == null)
                return false;
            XElement classElem = instElem.Elements(CoreTags.CLASS).Where(cur =>
                {
                    return (cur.GetPath() == path);
                }).FirstOrDefault();
            if (classElem == null)
                return false;
            XAttribute typeAttr =  classElem.Attribute(CoreAttributes.TYPE);
            if (typeAttr == null)
                return false;
            return (typeAttr.Value == CoreValues.HYBRID || typeAttr.Value == CoreValues.MULTIPLE);

        }

        /// <summary>
        /// Returns the first SERVICE child of a MAJORLINE that has no CLASS, CATEGORY or OPTION
        /// children. Any other element, or a line with such children or without a SERVICE, gives
        /// null.
        /// </summary>
        public static XElement IsMajorLineHasOnlyService(XElement elem)
        {
            if (elem == null)
                return null;
            if (elem.Name != CoreTags.MAJORLINE)
                return null;
            IEnumerable<XElement> temp = elem.Elements().Where(cur => (cur.Name == CoreTags.CLASS || cur.Name == CoreTags.CATEGORY || cur.Name == CoreTags.OPTION));
            if (temp == null || temp.Count() > 0)
                return null;
            temp = elem.Elements(CoreTags.SERVICE);
            if (temp == null)
                return null;
            return temp.FirstOrDefault();
            
        }
        /// <summary>
        /// Over the SUBSCRIPTIONBAND children that have both a min and a max attribute, it reports
        /// the smallest min and the largest max; bands missing either attribute are ignored. For
        /// example, bands (1,12) and (6,36) give 1 and 36. Both outputs are zeroed only after the
        /// element is confirmed to be a SERVICE, so zero usable bands return true with 0 and 0. A
        /// non-numeric value makes Convert.ToInt32 throw, and this method does not catch it.
        /// </summary>
        public static bool GetMinAndMaxForSevice(XElement elem, ref int min, ref int max)
        {
            if (elem == null)
                return false;
            if (elem.Name != CoreTags.SERVICE)
                return false;
            min = 0;
            max = 0;
            bool first = true;
            foreach (XElement item in elem.Elements(CoreTags.SUBSCRIPTIONBAND))
            {
                int parseRes1 = 0;
                int parseRes2 = 0;
                XAttribute minAttr = item.Attribute("min");
                if (minAttr != null)
                {
                    parseRes1 = Convert.ToInt32(minAttr.Value);
                }
                XAttribute maxAttr = item.Attribute("max");
                if (maxAttr != null)
                {
                    parseRes2 = Convert.ToInt32(maxAttr.Value);
                }
                if (minAttr != null && maxAttr != null)
                {
                    if (first)
                    {
                        min = parseRes1;
                        max = parseRes2;
                        first = false;
                    }
                    else
                    {
                        if (parseRes1 < min)
                            min = parseRes1;
                        if (parseRes2 > max)
                            max = parseRes2;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Returns the highest integer MAPPING attribute among all SELECT elements plus one, so the
        /// next select can take an unused index. Unparsable values are skipped, and a document with
        /// none gives 0. For example, values 0, 4 and "x" give 5.
        /// </summary>
        public int GetMappingIndex(XDocument doc)
        {
            int mappingIndex = -1;
            foreach (XElement elem in doc.Descendants(CoreTags.SELECT))
            {
                XAttribute mappingAttr = elem.Attribute(CoreAttributes.MAPPING);
                if (mappingAttr != null)
                {
                    int current;
                    try
                    {
                        current = Convert.ToInt32(mappingAttr.Value);
                        if (current > mappingIndex)
                            mappingIndex = current;
                    }
                    catch
                    {
                    }
                }
            }
            return mappingIndex + 1;
        }
        /// <summary>
        /// Finds the first fixed item whose configPath equals path and, only when containerPath is
        /// non-empty, whose compoundPath also matches. It returns that item's quantity, or 0 when
        /// there is no fixed-items document or no match. A positive quantity also fills errMsg with
        /// the text after the last "|" in the path, so "ROOT|Disk" becomes "Disk", plus the bundle
        /// name. A zero or negative quantity is returned with errMsg left empty.
        /// </summary>
        public int IsFixedItem(string containerPath, string path, ref string errMsg)
        {
            errMsg = string.Empty;
            if (fixedItemsInfo == null)
                return 0;
            XElement itemInfo = fixedItemsInfo.Descendants("item").Where(cur => {
                return (cur.GetNamedValue("configPath") == path)
                && (String.IsNullOrEmpty(containerPath) || cur.GetNamedValue("compoundPath") == containerPath);
            }).FirstOrDefault();
            if (itemInfo == null)
                return 0;
            int qty = itemInfo.GetIntNamedValue("qty");
            if (qty > 0)
            {
                string bundleName = GetBundleName();
                int slashPos = path.LastIndexOf("|");
                string name = path;
                if (slashPos > 0 && slashPos < (path.Length - 1))
                    name = path.Substring(slashPos + 1);
                errMsg = GenetateFixedMsg(name, bundleName);
            }
            return qty;
        }
        public string GetBundleName()
        {
            return GetBundleNameFromXML(fixedItemsInfo);
        }

        /// <summary>
        /// Reads the bundleName attribute of the first "fixedItems" element and returns an empty
        /// string at any missing step, so GenetateFixedMsg then falls back to its generic wording.
        /// </summary>
        public static string GetBundleNameFromXML(XDocument doc)
        {
            if (doc == null)
                return string.Empty;
            XElement fixedItemsElem = doc.Descendants("fixedItems").FirstOrDefault();
            if (fixedItemsElem == null)
                return string.Empty;
            XAttribute bundleNameAttr = fixedItemsElem.Attribute("bundleName");
            if (bundleNameAttr == null)
                return string.Empty;
            return bundleNameAttr.Value;
        }
        public static string GenetateFixedMsg(string name, string bundleName)
        {
            if (!String.IsNullOrEmpty(bundleName))
            {
                return string.Format("{0} is a part of the {1} bundle and could not be removed.",
                    name, bundleName);
            }
            return String.Format("{0} is a part of a bundle and could not be removed.", name);
        }

        public XDocument GetFixedItemsInfoXML()
        {
            return fixedItemsInfo;
        }

        /// <summary>
        /// True only when a communicator exists, reports it is not local, and some earlier
        /// GetResponse call set hasEmptyResponse.
        /// </summary>
        public bool IsConnectivityIssue()
        {
            return (communicator!=null && !communicator.IsLocal() && hasEmptyResponse);
        }
    }
}
