/*
 * Drives a remote configuration service through XML round trips, keeping the last accepted request
 * in _selection and its parsed reply in _currentTree. A root is set up first, by Init or
 * InitInteral, or in a single request by FastBundle. Proceed then walks a ConfigTreeItem
 * hierarchy. For each child it finds a matching item element in the reply, builds an indexed
 * config path, adds a select to a copy of the request and resends it, recording which tree item
 * landed on which path. FillRetList then turns every selected reply item into ConfigCoreItem
 * entries in _retList, copying sync keys and service data from the recorded tree items, and runs
 * follow-up passes that may rewrite the request. Most passes replace _selection and _currentTree
 * only together after a reply parses, so both describe the same configuration, and matching
 * depends on a root tree existing before Proceed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Implementation.Extension;
using System.Xml.XPath;
using System.Web;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.CiscoCORE.Translator.Implementation.Constants;

namespace Solbetia.CiscoCORE.Translator.Implementation
{
    internal class TranslatorState
    {
        /// <summary>
        /// Committed request document. Attach steps work on a copy and only change this document
        /// (by moving the new select in, or editing a quantity in place) after the service has
        /// accepted the copy.
        /// </summary>
        internal XDocument _selection = null;
        /// <summary>
        /// Parsed reply that belongs to _selection. Searches, index allocation and result building
        /// read it. It stays null until a reply parses, and CreateErrorMessage reads a null tree on
        /// a remote communicator as a connectivity problem.
        /// </summary>
        internal XDocument _currentTree = null;
        /// <summary>
        /// Sequence counter that CreateSingle pre-increments, so the first item built (the root)
        /// gets 1 and each later item gets the next number within this instance.
        /// </summary>
        internal int indexCounter;
        /// <summary>
        /// Maps a config path to the sequence number of the item last built for it. The
        /// empty-string key holds the root's sequence, which UpdateContainerSequense uses for items
        /// whose container path is empty.
        /// </summary>
        private Dictionary<string, decimal> pathToIndexMap = new Dictionary<string, decimal>();
        protected string _priceListID = string.Empty;
        /// <summary>
        /// Records where each attached tree item went: its config path, the container key it was
        /// attached under, and whether its reply element sat under an option. SearchForItem uses a
        /// parent's entry to search only beneath the parent's selected element.
        /// </summary>
        private Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem, COREItemInfo> _mapTreeToConfigPathMap = new Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem, COREItemInfo>();
        /// <summary>
        /// Nested lookup of container key, then config path, then IsIncluded flag, giving the tree
        /// items attached there. FillRetList walks it in reverse to find the source items of each
        /// reply item. The key is empty outside bundles, and in a bundle it is the member's
        /// selection path.
        /// </summary>
        private Dictionary<string, Dictionary<string, Dictionary<bool, LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem>>>> _mapConfigPathToSource = new Dictionary<string, Dictionary<string, Dictionary<bool, LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem>>>>();
        /// <summary>
        /// Tree items that could not be attached after all retry passes.
        /// </summary>
        private LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem> _unmatchedItem = new LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem>();
        /// <summary>
        /// Result items in creation order. FillRetList adds the root first and then one or two
        /// entries per selected reply item.
        /// </summary>
        public LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem> _retList = new LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem>();
        protected ProductType _rootProductType = ProductType.Server;
        protected string _rootProductTypeStr = string.Empty;
        /// <summary>
        /// Child-to-parent links, filled as children are visited. GetParent uses them for the
        /// one-level-up search and for the deferred handling of included items.
        /// </summary>
        private Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem, Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem> _ChildToParentRelation = new Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem, Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem>();
        /// <summary>
        /// Fully included tree items grouped by container key. These items are not sent as selects
        /// during the walk. ProceedIncluded maps them afterwards so their service data can still be
        /// copied.
        /// </summary>
        private Dictionary<string, LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem>> _includedItemsList = new Dictionary<string, LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem>>();
        /// <summary>
        /// One node per container path and config path that carries a service item. Later sources
        /// for the same pair merge their sync keys into the first node.
        /// </summary>
        internal LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ServiceItemNode> serviceNodesList = new LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ServiceItemNode>();
        /// <summary>
        /// Like serviceNodesList, but holds only subscription items that have a DateRange.
        /// </summary>
        internal LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ServiceItemNode> dateAlignedSubscriptionNodesList = new LinkedList<Solbetia.CiscoCORE.Translator.Contracts.ServiceItemNode>();
        /// <summary>
        /// Tree items attached as redundant copies, keyed to their location. ProceedChildren
        /// returns at once for these items, so their children are never attached.
        /// </summary>
        internal Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem, Solbetia.CiscoCORE.Translator.Contracts.CCWLocationKey> redundentParts = new Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem, Solbetia.CiscoCORE.Translator.Contracts.CCWLocationKey>();
        /// <summary>
        /// Included items that IsEntireIncluded refused because the reply holds a
        /// redundancy-capable item of the same name. AttachSingle records redundancy for these
        /// items even under a single-selection class.
        /// </summary>
        private HashSet<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem> _redundencySuspect = new HashSet<Solbetia.CiscoCORE.Translator.Contracts.ConfigTreeItem>();
        private decimal _rootPrice;
        private ConfigTreeItem _rootTreeNode;
        /// <summary>
        /// Pairs the user-quantity entry with the system-quantity entry when Create splits one
        /// reply item into two.
        /// </summary>
        internal Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem, ConfigCoreItem> _splitedItems = new Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem, ConfigCoreItem>();
        protected ICommunicator _communicator = null;

        internal TranslatorState(ICommunicator comunicator)
        {
            _communicator = comunicator;
        }

        /// <summary>
        /// Checks that the root part exists in the given price list through a major-line search. It
        /// returns true without any call when the communicator turns this check off. A request
        /// missing its root or product name gives false. An empty reply, a missing response element
        /// or a missing majorline element also gives false, and in the last case the reply's
        /// message text and code are copied into errMsg and errCode.
        /// </summary>
        public bool VerifyPL(CORETranslatorRequest request, ref string errMsg, ref string errCode)
        {
            errMsg = null;
            errCode = null;
            if (!_communicator.CheckPLForByMajorLineSearch())
            {
                return true;
            }

            if (request == null ||
                request.Root == null ||
                string.IsNullOrEmpty(request.Root.ProductName))
            {
                return false;
            }

            // For product "A B" and price list 5 the sub-URL becomes
            // "/search/majorline?name=A+B&price=5", because UrlEncode turns the space into a plus.
            string fullURL = "/search/majorline?name=" + HttpUtility.UrlEncode(request.Root.ProductName);
            fullURL += ("&price=" + request.PriceListId.ToString());
            string output = null;
            GetResponse(fullURL, string.Empty, out output);

            if (string.IsNullOrEmpty(output))
            {
                return false;
            }

            XDocument doc = XDocument.Parse(output);
            XElement messageHolder = doc.Element(CoreTags.MAJORLINESSEARCHRESPONSE);
            if (messageHolder == null)
            {
                return false;
            }

            // A reply without a majorline element means the part was not found. Its message
            // element, when present, explains why.
            if (messageHolder.Element(CoreTags.MAJORLINE) == null)
            {
                XElement messageElem = messageHolder.Element(CoreTags.MESSAGE);
                if (messageElem != null)
                {
                    XElement elemText = messageElem.Element(CoreTags.TEXT);
                    if (elemText != null)
                    {
                        errMsg = elemText.Value;
                    }
                    XAttribute attrCore = messageElem.Attribute(CoreTags.CODE);
                    if (attrCore != null)
                    {
                        errCode = attrCore.Value;
                    }

                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null both for the walk root and for items whose parent link has not been
        /// recorded yet.
        /// </summary>
        private ConfigTreeItem GetParent(ConfigTreeItem item)
        {
            ConfigTreeItem parent = null;
            if (!_ChildToParentRelation.TryGetValue(item, out parent))
            {
                return null;
            }

            return parent;
        }

        /// <summary>
        /// Builds one select entry. For example ("M:PRODUCTNAME|P", 2, USER) yields a select whose
        /// path is M:PRODUCTNAME|P, quantity 2 and selection type USER.
        /// </summary>
        protected XElement CreateSelectItem(string configPath, int qty, string selectionType)
        {
            return new XElement(CoreTags.SELECT,
                new XElement(CoreTags.PATH) { Value = configPath },
                new XElement(CoreTags.QUANTITY) { Value = qty.ToString() },
                new XElement(CoreTags.SELECTION_TYPE) { Value = selectionType }
                );
        }
        /// <summary>
        /// Bundle mode changes the endpoint, the header layout, how container keys are formed and
        /// how results are grouped.
        /// </summary>
        protected bool IsBundle
        {
            get { return _rootProductType == ProductType.Bundle; }
        }

        internal string Token { get; set; }

        /// <summary>
        /// Sends a starter request with fixed prepaid term choices to the xaas endpoint and keeps
        /// both the request and its reply as the current state. It then returns a new request
        /// document built from the reply's first majorline by the extension method, or null when
        /// the reply is empty or has no majorline.
        /// </summary>
        public XDocument CreateIntialXAASRequestByCORE(string productModel, string productName, int priceListID, string serviceToCountry)
        {
            // An empty country falls back to "US" so that the servicetocountry element always
            // carries a name.
            if (string.IsNullOrEmpty(serviceToCountry))
            {
                serviceToCountry = "US";
            }

            XNamespace stUrn = "urn:q4fy15";
            XElement requestSelection = new XElement("selections",
                new XElement("header",
                new XElement("productmodel") { Value = productModel },
                new XElement("priceid") { Value = priceListID.ToString() },
                new XElement("xaasterms",
                new XElement("servicetocountry", new XAttribute("name", serviceToCountry)),
                new XElement("terms",
                 new XElement("prepay", new XAttribute("selected", "1")),
                 new XElement("initial", new XAttribute("selected", "1")),
                 new XElement("renewal", new XAttribute("selected", "1")),
                 new XElement(stUrn + "billingModel", new XAttribute("selected", "Prepaid Term"))
                    )
                    ),
                new XElement("startdate", new XAttribute("requested", (System.DateTime.Now + new System.TimeSpan(3, 0, 0, 0)).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture))),
                new XElement("enddate")
                    ),
                new XElement("select",
                new XElement("path") { Value = productModel + ":PRODUCTNAME|" + productName },
                new XElement("quantity") { Value = "1" },
                new XElement("selectiontype") { Value = "USER" }
                        )
                );
            _selection = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), requestSelection);

            string request = _selection.ToString();
            string output = null;
            GetResponse("/xaasselections", request, out output);
            if (string.IsNullOrEmpty(output))
            {
                return null;
            }
            _currentTree = XDocument.Parse(output);
            if (_currentTree == null)
            {
                return null;
            }

            // Only the first majorline in the reply is used to derive the follow-up request.
            XElement majorline = _currentTree.Descendants("majorline").FirstOrDefault();
            if (majorline != null)
            {
                XDocument newReq = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                    majorline.CreateXAASRequestFromResponse(productModel, priceListID, _selection, true)
                    );
                return newReq;
            }
            return null;
        }

        /// <summary>
        /// Chooses the endpoint for every selection round trip. Bundles go to the group endpoint.
        /// Otherwise the xaas endpoint is used once a root xaas request has been supplied, and the
        /// plain one is used before that.
        /// </summary>
        protected string SelectURL
        {
            get
            {
                if (IsBundle)
                {
                    return "/selectionsgroup";
                }
                else
                {
                    if (string.IsNullOrEmpty(_XAASRootRequest))
                    {
                        return "/selections";
                    }
                    else
                    {
                        return "/xaasselections";
                    }
                }
            }
        }

        /// <summary>
        /// Central wrapper for every service call. A thrown exception is turned into false with
        /// empty output. Any empty reply sets HasEmptyResponse, which nothing here clears. Most
        /// callers ignore the returned bool and test the output text instead.
        /// </summary>
        protected bool GetResponse(string subURL, string input, out string output)
        {
            try
            {
                bool bRes = _communicator.GetResponse(subURL, input, out output);
                if (string.IsNullOrEmpty(output))
                {
                    HasEmptyResponse = true;
                }

                return bRes;
            }
            catch
            {
                output = string.Empty;
                HasEmptyResponse = true;
                return false;
            }
        }

        /// <summary>
        /// When set, a non-bundle init parses it as the starting request instead of building one,
        /// and SelectURL switches to the xaas endpoint.
        /// </summary>
        internal string _XAASRootRequest = null;
        /// <summary>
        /// Set when the first selection call of InitInteral returned nothing. CreateErrorMessage
        /// reports it as IsEmptyCOREResponse.
        /// </summary>
        internal bool _EmptyResponse = false;

        /// <summary>
        /// Set after any empty or failed reply, for callers that check after the fact whether the
        /// service went silent.
        /// </summary>
        internal bool HasEmptyResponse = false;

        /// <summary>
        /// Passes straight through to InitInteral and reports whether the root was set up.
        /// </summary>
        internal bool Init(string productmodel, string PartNumber, int quantity, int priceListID, ProductType rootProductType, decimal rootPrice, string productTypeStr, string installCountry, string initPath)
        {
            if (!InitInteral(productmodel, PartNumber, quantity, priceListID, rootProductType, rootPrice, productTypeStr, installCountry, initPath))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reduces a search reply to a bare header holding only the first message text. When the
        /// reply has no message element, the chained lookup throws and the catch returns an empty
        /// string, as it does for unparsable input.
        /// </summary>
        private string FixNonInPriceListMsg(string str)
        {
            try
            {
                XDocument doc = XDocument.Parse(str);
                if (doc != null)
                {
                    XElement messageElem = doc.Descendants("message").FirstOrDefault().Element("text");
                    if (messageElem != null && messageElem.Value != null)
                    {
                        return new XElement("header",
                            new XElement("message",
                            new XElement("text") { Value = messageElem.Value }
                                )).ToString();
                    }
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// For requests flagged IsDX it asks the communicator in order whether the credentials are
        /// empty, then whether they are invalid, and returns a text for the first case that holds,
        /// or an online-access text otherwise. Every other request gets one generic connectivity
        /// text.
        /// </summary>
        private string FormatConnectivityMessage(CORETranslatorRequest request)
        {
            if (request != null && request.IsDX)
            {
                if (_communicator != null && _communicator.IsEmptyCridentials())
                {
                    return "Configuring " + request.Root.ProductName + " requires valid CCO ID credentials.\r\nPlease define your CCO ID username and password in Options \\ Vendor Specific \\ Cisco.";
                }
                else
                {
                    if (_communicator != null && _communicator.IsNonValidCridentials())
                    {
                        return "Configuring " + request.Root.ProductName + " requires valid CCO ID credentials.\r\nPlease confirm your CCO ID username and password in Options \\ Vendor Specific \\ Cisco.";
                    }
                    else
                    {
                        return "Configuring " + request.Root.ProductName + " requires online access.\r\nEither DesignXpert lacks internet connectivity, or problems exist inside the Cisco environment.\r\nPlease recheck your network connection and try again.\r\nIf you continue to encounter this message, contact support@vendor.example.";
                    }
                }
            }

            return "Connectivity problem with cisco.com. Please try later.";
        }

        public EntireTranslatorError CreateErrorMessage(CORETranslatorRequest request, bool bExtConnectivityFlag = false)
        {
            // A failure counts as connectivity when the caller says so, or when a remote
            // communicator never produced a reply tree. For example, a local communicator with a
            // null tree falls through to the "not supported" text for the root part.
            bool isConnectivityProblem = bExtConnectivityFlag || ((_communicator != null) && (!_communicator.IsLocal()) && (_currentTree == null));
            EntireTranslatorError ret = new EntireTranslatorError()
            {
                ErrorMessage = isConnectivityProblem ? FormatConnectivityMessage(request) : (request.Root.ProductName != null ? string.Format("Part {0} is not supported by CCW", request.Root.ProductName) : string.Empty),
                Item = request.Root,
                IsEmptyCOREResponse = _EmptyResponse,
                IsConnectivityError = isConnectivityProblem
            };
            return ret;
        }

        /// <summary>
        /// Asks for the categories of a bundle. A positive price list is checked first through
        /// VerifyPL, and a failed check gives null. The bundle is then initialised with quantity 1
        /// and no price, and the category list is read from the resulting reply.
        /// </summary>
        internal LinkedList<BundleCategoryInfo> GetBundleInfo(string PartNumber, int priceListID)
        {
            if (priceListID > 0)
            {
                string errMsg = null;
                string errCode = null;
                CORETranslatorRequest request = new CORETranslatorRequest() { PriceListId = priceListID, Root = new ConfigTreeItem() { ProductName = PartNumber, Quantity = 1 } };
                if (!VerifyPL(request, ref errMsg, ref errCode))
                {
                    return null;
                }
            }
            if (!InitInteral(null, PartNumber, 1, priceListID, ProductType.Bundle, decimal.Zero, string.Empty, null, null))
            {
                return null;
            }

            return GetBundledInfo();
        }

        /// <summary>
        /// Stores the root settings, builds the first request for the root part, sends it and keeps
        /// the reply as _currentTree. The result is true once some output string was obtained.
        /// Parse failures are swallowed, so true does not promise that the tree changed.
        /// </summary>
        internal bool InitInteral(string productmodel, string PartNumber, int quantity, int priceListID, ProductType rootProductType, decimal rootPrice, string productTypeStr, string installCountry, string initPath)
        {

            _priceListID = priceListID.ToString();
            _rootProductType = rootProductType;
            _rootProductTypeStr = productTypeStr;
            _rootPrice = rootPrice;
            // A plain product needs a product model to build its header. NoProduct roots skip this
            // check because their select path is the bare part number.
            if (!IsBundle && _rootProductType != ProductType.NoProduct)
            {
                if (string.IsNullOrEmpty(productmodel))
                {
                    return false;
                }
            }

            // A supplied xaas root request takes priority over building one, but only for
            // non-bundles.
            if (!IsBundle && !string.IsNullOrEmpty(_XAASRootRequest))
            {
                _selection = XDocument.Parse(_XAASRootRequest);
            }
            else
            {
                if (IsBundle)
                {
                    _selection = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                        new XElement(CoreTags.SELECTIONSGROUP,
                            CreateBundleHeader(PartNumber),
                            CreateSelectItem(PartNumber, quantity, CoreValues.USER)
                        )
                    );
                }
                else
                {
                    _selection = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                        new XElement(CoreTags.SELECTIONS,
                            CreateHeader(productmodel),
                            CreateSelectItem(!string.IsNullOrEmpty(initPath) ? initPath : ((_rootProductType == ProductType.NoProduct) ? PartNumber : (productmodel + ":PRODUCTNAME|" + PartNumber)), quantity, CoreValues.USER)
                        )
                    );
                }
            }

            string request = _selection.ToUTF8String();
            string output = string.Empty;
            GetResponse(SelectURL, request, out output);
            if (string.IsNullOrEmpty(output))
            {
                // When the selection call is empty, a major-line search is tried so its
                // explanation can become the tree. The stored tree is then a header holding only
                // that message, which carries no majorline.
                _EmptyResponse = true;
                GetResponse("/search/majorline?name=" + HttpUtility.UrlEncode(PartNumber) + "&price=" + _priceListID, string.Empty, out output);
                if (string.IsNullOrEmpty(output))
                {
                    return false;
                }

                output = FixNonInPriceListMsg(output);
                if (string.IsNullOrEmpty(output))
                {
                    return false;
                }
            }

            try
            {
                _currentTree = XDocument.Parse(output);
                // The service returns term options for a bundle only after the first call. If the
                // reply's majorline carries them, they are added to the group header and the
                // request is sent again.
                if (IsBundle)
                {
                    XNamespace stUrn = "urn:q1fy16";
                    XElement elemTerms = _currentTree.Descendants(CoreTags.MAJORLINE)?.FirstOrDefault()?.Element(stUrn + "xaasterms");
                    if (elemTerms != null)
                    {
                        XDocument reqDoc = new XDocument(_selection);
                        XElement hdr = reqDoc.Descendants(CoreTags.SELECTIONSGROUP)?.FirstOrDefault()?.Element(CoreTags.HEADER);
                        if (hdr != null)
                        {
                            hdr.Add(elemTerms.CreateXAASNode(false, installCountry));
                        }
                        string newRequest = reqDoc.ToUTF8String();
                        string newResponse = string.Empty;
                        GetResponse(SelectURL, newRequest, out newResponse);
                        if (!string.IsNullOrEmpty(newResponse))
                        {
                            try
                            {
                                XDocument resDoc = XDocument.Parse(newResponse);
                                if (resDoc != null)
                                {
                                    // The request and its reply are swapped in together only when
                                    // the second reply parses, so a failed retry keeps the first
                                    // pair.
                                    _selection = reqDoc;
                                    _currentTree = resDoc;
                                }
                            }
                            catch
                            {
                            }
                        }

                    }
                }
            }
            catch
            {
            }

            return true;
        }

        /// <summary>
        /// Builds the header for plain selections. Without a price list both branches return an
        /// empty header. With one, the price id is always present and the product model only when
        /// given.
        /// </summary>
        protected XElement CreateHeader(string productmodel)
        {
            if (string.IsNullOrEmpty(_priceListID))
            {
                if (string.IsNullOrEmpty(productmodel))
                {
                    return new XElement(CoreTags.HEADER);
                }
                return new XElement(CoreTags.HEADER);
            }
            else
            {
                if (string.IsNullOrEmpty(productmodel))
                {
                    return new XElement(CoreTags.HEADER,
                        new XElement(CoreTags.PRICE_ID) { Value = _priceListID }
                        );
                }
                return new XElement(CoreTags.HEADER,
                    new XElement(CoreTags.PRODUCT_MODEL) { Value = productmodel },
                    new XElement(CoreTags.PRICE_ID) { Value = _priceListID }
                    );
            }

        }

        /// <summary>
        /// Marks the header as a bundle. When a price list is set and the communicator reports
        /// support, a bundle-discount flag is added as well.
        /// </summary>
        private XElement CreateBundleHeader(string productmodel)
        {
            if (string.IsNullOrEmpty(_priceListID))
            {
                return new XElement(CoreTags.HEADER,
                    new XElement(CoreTags.PRODUCT_MODEL) { Value = productmodel },
                    new XElement(CoreTags.TYPE) { Value = CoreValues.BUNDLE }
                    );
            }
            else
            {
                if (_communicator != null && _communicator.OnCheckSupported())
                {
                    return new XElement(CoreTags.HEADER,
                        new XElement(CoreTags.PRODUCT_MODEL) { Value = productmodel },
                        new XElement(CoreTags.PRICE_ID) { Value = _priceListID },
                        new XElement(CoreTags.TYPE) { Value = CoreValues.BUNDLE },
                        new XElement(CoreTags.BUNDLE_DISCOUNT) { Value = CoreValues.TRUE }
                        );
                }
                return new XElement(CoreTags.HEADER,
                        new XElement(CoreTags.PRODUCT_MODEL) { Value = productmodel },
                        new XElement(CoreTags.PRICE_ID) { Value = _priceListID },
                        new XElement(CoreTags.TYPE) { Value = CoreValues.BUNDLE }
                        );
            }
        }
        /// <summary>
        /// Finds reply items whose name equals the child's product name. If the parent was already
        /// attached, the search runs only under the parent's selected element at its recorded path.
        /// Otherwise the whole majorline is searched. An empty match makes First throw, and the
        /// catch turns that into null, so callers get either null or a non-empty sequence.
        /// </summary>
        private IEnumerable<XElement> SearchForItem(ConfigTreeItem parent, ConfigTreeItem child)
        {
            try
            {
                COREItemInfo parentInfo = null;
                bool bFound = _mapTreeToConfigPathMap.TryGetValue(parent, out parentInfo);
                IEnumerable<XElement> results = null;
                if (parentInfo != null && bFound)
                {
                    // The returned elements stay bound to the tree that was current at search
                    // time. Later attaches replace _currentTree, but these elements can still be
                    // read for their names and paths.
                    XElement containerElement = _currentTree.Element(CoreTags.SELECTION_RESPONSE).Element(CoreTags.MAJORLINE).Descendants(CoreTags.ITEM).Where(elem1 => elem1.Element(CoreTags.PATH).Value == parentInfo.ConfigPath && elem1.GetIsSelected()).First();
                    if (containerElement != null)
                    {
                        results = containerElement.Descendants(CoreTags.ITEM).Where(elem1 => elem1.GetName() == child.ProductName);
                    }
                }
                else
                {
                    results = _currentTree.Element(CoreTags.SELECTION_RESPONSE).Element(CoreTags.MAJORLINE).Descendants(CoreTags.ITEM).Where(elem1 => elem1.GetName() == child.ProductName);
                }

                if (results != null && results.First() == null)
                {
                    return null;
                }

                return results;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds a free instance index by asking the service. It adds a trial select for configPath
        /// with quantity 1 to a copy of the request and takes the index from the first instance the
        /// reply marks as new whose item path starts with prefix. Nothing is committed, and -1
        /// means that no index could be learned this way.
        /// </summary>
        private int GetAvailalbleIndexByRequest(string prefix, string configPath, string keyToLocateSelection)
        {
            //====================================================
            //This function improve the easiness of configuration
            //====================================================

            int idxRet = -1;

            XDocument selectionCopy = new XDocument(_selection);

            XElement elemToSelect = CreateSelectItem(configPath, 1, CoreValues.USER);

            XDocument selection = new XDocument(_selection);
            XElement selectElem = selection.GetSelections(keyToLocateSelection);
            if (selectElem == null)
            {
                return idxRet;
            }

            selectElem.Add(elemToSelect);
            string request = selection.ToUTF8String();
            string output = string.Empty;
            GetResponse(SelectURL, request, out output);
            if (string.IsNullOrEmpty(output))
            {
                return idxRet;
            }

            try
            {
                XDocument resDoc = XDocument.Parse(output);
                IEnumerable<XElement> instanceElems = resDoc.Descendants(CoreTags.INSTANCE).Where(elm => elm.Attribute(CoreAttributes.NEW) != null && elm.Attribute(CoreAttributes.NEW).Value == CoreValues.TRUE);
                if (instanceElems != null)
                {
                    foreach (XElement instElem in instanceElems)
                    {
                        XElement categoryElem = instElem.Element(CoreTags.CATEGORY);
                        if (categoryElem != null)
                        {

                            XElement itemElem = categoryElem.Element(CoreTags.ITEM);
                            if (itemElem != null)
                            {
                                string configPathInternal = itemElem.GetPath();
                                if (!string.IsNullOrEmpty(configPathInternal))
                                {
                                    // The prefix must sit at the start of the path, so a match
                                    // such as "A:B" inside "X:A:B:..." does not count.
                                    if (configPathInternal.IndexOf(prefix) == 0)
                                    {
                                        try
                                        {
                                            return ExtractIndex(prefix, configPathInternal);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return idxRet;
        }

        /// <summary>
        /// Picks the lowest instance index under prefix that no selected item uses yet. The search
        /// is limited to the item at keyToLocateSelection when such an item exists. For example,
        /// selected paths "A:B:0:..." and "A:B:2:..." give {0,2}, so 1 is returned, and no matches
        /// give 0.
        /// </summary>
        private int GetAvailableIndex(string prefix, string configPath, string keyToLocateSelection)
        {
            XContainer containerToSearch = _currentTree;
            if (!string.IsNullOrEmpty(keyToLocateSelection))
            {
                containerToSearch = _currentTree.Descendants(CoreTags.ITEM).Where(treeItem => treeItem.GetPath() == keyToLocateSelection).FirstOrDefault();
                if (containerToSearch == null)
                {
                    containerToSearch = _currentTree;
                }
            }

            IEnumerable<XElement> potentialItems = containerToSearch.Descendants(CoreTags.ITEM).Where(elem => elem.GetIsSelected() && elem.GetPath().IndexOf(prefix) == 0);

            SortedSet<int> existingIndexes = new SortedSet<int>();
            bool canBeResolvedByCheck = false;
            foreach (XElement item in potentialItems)
            {
                try
                {
                    string path = item.GetPath();
                    // Each pass overwrites this flag, so it ends up describing the last matching
                    // item: system-selected and without a user quantity.
                    canBeResolvedByCheck = item.GetSystemQty() > 0 && (!(item.GetUserQty() > 0));
                    int beginIndex = ExtractIndex(prefix, path);
                    existingIndexes.Add(beginIndex);
                }
                catch
                {
                }
            }


            // When the last match was added by the system rather than the user, the service is
            // asked which index it will open. The local scan is the fallback when that answer is
            // -1.
            if (canBeResolvedByCheck)
            {
                int preRet = GetAvailalbleIndexByRequest(prefix, configPath, keyToLocateSelection);
                if (preRet != -1)
                {
                    return preRet;
                }
            }

            int retIdx = 0;
            while (existingIndexes.Contains(retIdx))
            { retIdx++; }
            return retIdx;
        }

        /// <summary>
        /// Reads the number between the first colon at or after the prefix end and the next colon.
        /// For prefix "A:B" and path "A:B:12:ITEM|X" it reads "12". A missing colon or a
        /// non-numeric value throws, which callers catch.
        /// </summary>
        private static int ExtractIndex(string prefix, string path)
        {
            int beginIndex = path.IndexOf(":", prefix.Length);
            int endIndex = path.IndexOf(":", beginIndex + 1);
            int ret = Convert.ToInt32(path.Substring(beginIndex + 1, endIndex - beginIndex - 1));

            return ret;
        }

        /// <summary>
        /// For an item that offers redundancy it returns the part number named in its
        /// redundant-item child, or its own name when that child is absent. Any other item, or
        /// null, gives null.
        /// </summary>
        private string GetRedundentPartNumber(XElement toSerch)
        {
            if (toSerch == null)
            {
                return null;
            }

            if (toSerch.IsRedundancyavailable())
            {
                XElement redEelem = toSerch.Element(CoreTags.REDUNDENT_ITEM);
                if (redEelem != null)
                {
                    return redEelem.Value;
                }

                return toSerch.GetName();
            }

            return null;
        }

        /// <summary>
        /// Where a tree item was attached: the config path of its select, the container key used
        /// for the attach, and whether its reply element's parent was an option.
        /// </summary>
        private class COREItemInfo
        {
            public string ConfigPath { get; set; }

            public string ContainerPath { get; set; }

            public bool IsUnderOption { get; set; }

            public COREItemInfo()
            {
                IsUnderOption = false;
            }
        }

        /// <summary>
        /// A redundancy candidate. ConfigPath is where the source item was attached, and Source is
        /// that tree item. Qty stays 0 until AttachRedundent uses the entry and sets it to 1, so
        /// each entry serves one redundant attach.
        /// </summary>
        private class RedundencyInfo
        {
            public string ConfigPath { get; set; }

            public int Qty { get; set; }

            public ConfigTreeItem Source { get; set; }
        }

        /// <summary>
        /// A tree item that failed to attach against elements that have a minimum order quantity,
        /// together with those elements' paths. HandleROQVilated pools these items by product name.
        /// </summary>
        private class ROQViolationInfo
        {
            public ConfigTreeItem TreeItem { get; set; }

            public LinkedList<string> configPathList { get; set; }

            public ROQViolationInfo()
            {
                configPathList = new LinkedList<string>();
            }
        }

        /// <summary>
        /// Attaches one tree item at one candidate reply element. The redundancy route is tried
        /// first. Otherwise it builds the indexed path and either raises the quantity of an
        /// existing select or adds a new one. Each change is sent on a copy of the request and
        /// committed only if the reply shows the item selected. It returns false on any empty
        /// reply, missing element or parse failure.
        /// </summary>
        private bool AttachSingle(Dictionary<string, int> classToLatestIndex, ConfigTreeItem item, int qty, XElement elem, Dictionary<string, RedundencyInfo> redundencyMap, string keyToLocateSelection)
        {
            if (redundencyMap != null)
            {
                RedundencyInfo info = null;
                if (redundencyMap.TryGetValue(item.ProductName, out info))
                {
                    // The redundancy route is taken only when this candidate's path shares its
                    // prefix before ":-1:" with the source's path, so the redundant copy lands
                    // next to its source.
                    if (info != null && MatchPathPrefix(elem, info.ConfigPath))
                    {

                        return AttachRedundent(keyToLocateSelection, item, elem, info); ;
                    }
                }
            }

            string configPath = null;
            int latestIndex = -1;
            if (!GenerateConfigPath(item, elem, keyToLocateSelection, out configPath, out latestIndex))
            {
                return false;
            }

            // Another tree item may already have selected the same path. Its quantity is then
            // raised instead of adding a duplicate select.
            XElement existingElem = GetElementByPathFromExistingSelection(keyToLocateSelection, configPath);
            if (existingElem != null)//Element already was selected by some component
            {
                XDocument cp = new XDocument(_selection);
                XElement selElem = GetElementByPath(keyToLocateSelection, cp, configPath);
                if (selElem == null)
                {
                    return false;
                }

                int existingQty = Convert.ToInt32(selElem.Element(CoreTags.QUANTITY).Value);
                // For example, an existing quantity of 2 with qty 3 and item quantity 1 becomes 2
                // + 3×1 = 5.
                existingQty += qty * item.Quantity;

                selElem.Element(CoreTags.QUANTITY).Value = existingQty.ToString();
                string request = cp.ToUTF8String();
                string output = string.Empty;
                GetResponse(SelectURL, request, out output);
                XDocument newTree = null;
                if (string.IsNullOrEmpty(output))
                {
                    return false;
                }
                else
                {
                    try
                    {
                        newTree = XDocument.Parse(output);
                        XElement respMaireElem = GetElementByConfigPath(configPath, keyToLocateSelection, newTree);
                        // The raised quantity is accepted only when the reply's user quantity at
                        // that path equals the new total.
                        if (respMaireElem == null || (respMaireElem.GetUserQty() != existingQty && respMaireElem.GetUserQty() != existingQty))
                        {
                            return false;
                        }
                        // The committed select is edited in place, so _selection keeps its
                        // document while the tree is swapped for the accepted reply.
                        existingElem.Element(CoreTags.QUANTITY).Value = existingQty.ToString();
                        FillAttachMapAndSetCurrentTree(keyToLocateSelection, item, elem, configPath, newTree);
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            else
            {
                int quantity = qty * item.Quantity;
                // Included items are sent as SYSTEM selections and the rest as USER, which
                // FillRetList later uses to tell the two sources apart.
                string selType = item.IsIncluded ? CoreValues.SYSTEM : CoreValues.USER;
                XElement toAdd = CreateSelectItem(configPath, quantity, selType);

                XDocument doc = new XDocument(_selection);
                XElement selections = doc.GetSelections(keyToLocateSelection);
                if (selections == null)
                {
                    return false;
                }
                selections.Add(toAdd);

                string request = doc.ToUTF8String();
                string output = string.Empty;
                GetResponse(SelectURL, request, out output);

                XDocument newTree = null;
                if (string.IsNullOrEmpty(output))
                {
                    return false;
                }
                else
                {
                    try
                    {
                        newTree = XDocument.Parse(output);
                        XElement respMaireElem = GetElementByConfigPath(configPath, keyToLocateSelection, newTree);
                        if (respMaireElem == null)
                        {
                            return false;
                        }

                        if (redundencyMap != null)
                        {
                            // Redundancy is recorded for elements outside single-selection
                            // classes, or for items flagged as suspects. The entry is keyed by the
                            // redundant part number, so a later sibling with that name takes the
                            // redundancy route.
                            if (!elem.IsUnderSingleClass() || _redundencySuspect.Contains(item))
                            {
                                string redPartNumber = GetRedundentPartNumber(respMaireElem);
                                if (!string.IsNullOrEmpty(redPartNumber))
                                {
                                    redundencyMap[redPartNumber] = new RedundencyInfo() { ConfigPath = configPath, Qty = 0, Source = item };
                                }
                            }
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }

                // Commit happens only here, after the reply has shown the new path as selected.
                AttachAtomic(item, elem, keyToLocateSelection, configPath, toAdd, newTree);
                return true;
            }
        }



        /// <summary>
        /// Attaches an item as the redundant copy of an earlier source. It marks the source's
        /// select with a redundancy flag on a copy, resends, and picks the first reply instance
        /// flagged redundant whose item path shares this element's prefix. The item is mapped to
        /// that path and recorded in redundentParts. It returns false when the entry is used up,
        /// the source select is missing, or the reply lacks such an instance.
        /// </summary>
        private bool AttachRedundent(string keyToLocateSelection, ConfigTreeItem item, XElement elem, RedundencyInfo info)
        {
            if (info.Qty == 0)
            {
                XElement existingElem = GetElementByPathFromExistingSelection(keyToLocateSelection, info.ConfigPath);
                if (existingElem != null)
                {
                    XDocument cp = new XDocument(_selection);
                    XElement selElem = GetElementByPath(keyToLocateSelection, cp, info.ConfigPath);
                    if (selElem == null)
                    {
                        return false;
                    }
                    selElem.Add(new XElement(CoreTags.REDUNDANCY) { Value = CoreValues.TRUE });

                    string request = cp.ToUTF8String();
                    string output = string.Empty;
                    GetResponse(SelectURL, request, out output);
                    XDocument newTree = null;
                    if (string.IsNullOrEmpty(output))
                    {
                        return false;
                    }
                    else
                    {
                        try
                        {
                            newTree = XDocument.Parse(output);
                            XElement firstDescendant = newTree.Descendants(CoreTags.INSTANCE).Where(instelem => (instelem.Element(CoreTags.CATEGORY) != null) && (instelem.Element(CoreTags.REDUNDANT) != null) && instelem.Element(CoreTags.REDUNDANT).Value == CoreValues.TRUE && (instelem.Element(CoreTags.CATEGORY) != null) && (instelem.Element(CoreTags.CATEGORY).Element(CoreTags.ITEM) != null) && MatchPathPrefix(elem, instelem.Element(CoreTags.CATEGORY).Element(CoreTags.ITEM).GetPath())).Select(instelem => instelem.Element(CoreTags.CATEGORY).Element(CoreTags.ITEM)).First();
                            if (firstDescendant == null)
                            {
                                return false;
                            }
                            string path = firstDescendant.GetPath();
                            // The flag is copied onto the committed select only after the reply
                            // confirmed the redundant instance, so both documents agree.
                            existingElem.Add(new XElement(CoreTags.REDUNDANCY) { Value = CoreValues.TRUE });
                            FillAttachMapAndSetCurrentTree(keyToLocateSelection, item, firstDescendant, path, newTree);
                            redundentParts[item] = new CCWLocationKey() { ConfigPath = firstDescendant.GetPath(), ContainerPath = IsBundle ? keyToLocateSelection : string.Empty };
                            info.Qty = 1;
                            return true;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same lookup as GetElementByConfigPath without the selected check, so HandleROQVilated
        /// can reach elements that are not selected yet.
        /// </summary>
        private static XElement GetElementByConfigPathSimple(string configPathToSet, string keyToLocateSelection, XDocument tmpCurrentTree)
        {
            try
            {
                XElement elementToSearch = GetContainerRoot(keyToLocateSelection, tmpCurrentTree);
                if (elementToSearch == null)
                {
                    return null;
                }

                IEnumerable<XElement> results = elementToSearch.Descendants(CoreTags.ITEM).Where(elem1 => elem1.GetPath() == configPathToSet);
                if (results == null || results.Count() <= 0)
                {
                    return null;
                }

                return results.First();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves where item searches start. An empty key means the majorline under the selection
        /// response. Any other key means the first selected item whose path equals the key, and
        /// null is returned when none exists.
        /// </summary>
        private static XElement GetContainerRoot(string keyToLocateSelection, XDocument tmpCurrentTree)
        {
            XElement elementToSearch = null;
            if (string.IsNullOrEmpty(keyToLocateSelection))
            {
                elementToSearch = tmpCurrentTree.Element(CoreTags.SELECTION_RESPONSE).Element(CoreTags.MAJORLINE);
            }
            else
            {
                //===============================================
                //This is an extension of CCW design for bundles
                //===============================================
                IEnumerable<XElement> elems = tmpCurrentTree.Descendants(CoreTags.ITEM).Where(elem1 => elem1.GetPath() == keyToLocateSelection && elem1.GetIsSelected());
                if (elems == null || elems.Count() <= 0)
                {
                    return null;
                }

                elementToSearch = elems.First();
            }

            return elementToSearch;
        }

        /// <summary>
        /// Returns the first selected item at the exact path inside the resolved container, or null
        /// when the container or the item is missing or a lookup throws.
        /// </summary>
        private static XElement GetElementByConfigPath(string configPathToSet, string keyToLocateSelection, XDocument tmpCurrentTree)
        {
            try
            {
                XElement elementToSearch = GetContainerRoot(keyToLocateSelection, tmpCurrentTree);
                if (elementToSearch == null)
                {
                    return null;
                }

                IEnumerable<XElement> results = elementToSearch.Descendants(CoreTags.ITEM).Where(elem1 => elem1.GetPath() == configPathToSet && elem1.GetIsSelected());
                if (results == null || results.Count() <= 0)
                {
                    return null;
                }

                return results.First();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Moves the accepted select into the committed request and records the attach. Removing it
        /// from the trial copy first makes the same element object go into _selection rather than a
        /// clone of it.
        /// </summary>
        private void AttachAtomic(ConfigTreeItem item, XElement elem, string keyToLocateSelection, string configPathToSet, XElement toAdd, XDocument tmpCurrentTree)
        {
            toAdd.Remove();

            _selection.GetSelections(keyToLocateSelection).Add(toAdd);
            FillAttachMapAndSetCurrentTree(keyToLocateSelection, item, elem, configPathToSet, tmpCurrentTree);
        }

        /// <summary>
        /// The maps are filled before the tree swap, while elem's parent links still come from the
        /// tree that was searched.
        /// </summary>
        private void FillAttachMapAndSetCurrentTree(string keyToLocateSelection, ConfigTreeItem item, XElement elem, string configPathToSet, XDocument tmpCurrentTree)
        {
            FillAttachMaps(keyToLocateSelection, item, elem, configPathToSet);
            _currentTree = tmpCurrentTree;
        }

        /// <summary>
        /// A null item comes from initial bundle seeding and leaves no mapping. IsUnderOption is
        /// taken from the reply element's direct parent at attach time.
        /// </summary>
        private void FillAttachMaps(string keyToLocateSelection, ConfigTreeItem item, XElement elem, string configPathToSet)
        {
            if (item == null)
            {
                return;
            }

            bool bIsUnderOption = (elem.Parent != null) && (elem.Parent.Name == CoreTags.OPTION) ? true : false;

            _mapTreeToConfigPathMap.Add(item, new COREItemInfo() { ConfigPath = configPathToSet, IsUnderOption = bIsUnderOption, ContainerPath = keyToLocateSelection });
            FillSyncMap(keyToLocateSelection, item, configPathToSet);
        }

        /// <summary>
        /// Adds the item under container key, then config path, then IsIncluded, creating missing
        /// levels and skipping duplicates. In a bundle, an attach without a key uses the path
        /// itself, so a member selected at "P2" is stored under "P2", then "P2", then false.
        /// </summary>
        protected void FillSyncMap(string keyToLocateSelection, ConfigTreeItem item, string configPathToSet)
        {
            string keyToCreateConfigMaps = (keyToLocateSelection != null ? keyToLocateSelection : string.Empty);
            if (IsBundle && string.IsNullOrEmpty(keyToCreateConfigMaps))
            {
                keyToCreateConfigMaps = configPathToSet;
            }

            Dictionary<string, Dictionary<bool, LinkedList<ConfigTreeItem>>> mapByConfigPath = new Dictionary<string, Dictionary<bool, LinkedList<ConfigTreeItem>>>();
            if (!_mapConfigPathToSource.TryGetValue(keyToCreateConfigMaps, out mapByConfigPath) || mapByConfigPath == null)
            {
                mapByConfigPath = new Dictionary<string, Dictionary<bool, LinkedList<ConfigTreeItem>>>();
                _mapConfigPathToSource[keyToCreateConfigMaps] = mapByConfigPath;
            }

            Dictionary<bool, LinkedList<ConfigTreeItem>> mapByIsIncluded = null;
            if (!mapByConfigPath.TryGetValue(configPathToSet, out mapByIsIncluded) || mapByIsIncluded == null)
            {
                mapByIsIncluded = new Dictionary<bool, LinkedList<ConfigTreeItem>>();
                mapByConfigPath[configPathToSet] = mapByIsIncluded;
            }

            LinkedList<ConfigTreeItem> sourceItems = null;
            if (!mapByIsIncluded.TryGetValue(item.IsIncluded, out sourceItems) || sourceItems == null)
            {
                sourceItems = new LinkedList<ConfigTreeItem>();
                mapByIsIncluded[item.IsIncluded] = sourceItems;
            }

            if (!sourceItems.Contains(item))
            {
                sourceItems.AddLast(item);
            }
        }

        /// <summary>
        /// Compares another path with the part of elem's path before its last ":-1:". For elem
        /// "A:B:-1:ITEM|X" and test path "A:B:3:ITEM|Y" it returns true. A path without the
        /// placeholder, or with it at the start, gives false.
        /// </summary>
        private bool MatchPathPrefix(XElement elem, string testPath)
        {
            string path = elem.GetPath();
            int lindexDiff = path.LastIndexOf(":-1:");
            if (lindexDiff <= 0)
            {
                return false;
            }

            return testPath.IndexOf(path.Substring(0, lindexDiff)) == 0;
        }

        /// <summary>
        /// Turns a reply path that has a ":-1:" placeholder into a concrete path. It fails only for
        /// a non-included item under a hidden single-selection UI. With a class element,
        /// multi-selection classes take the lowest free index. Single-selection classes reuse the
        /// index of a selected item with the same name, so quantities add up there, and fall back
        /// to the lowest free index. Without a class element the index stays -1.
        /// </summary>
        private bool GenerateConfigPath(ConfigTreeItem item, XElement elem, string keyToLocateSelection, out string configPathToSet, out int latestIndex)
        {
            string path = elem.GetPath();
            latestIndex = -1;
            int lindexDiff = path.LastIndexOf(":-1:");
            configPathToSet = string.Empty;
            if (item != null)
            {
                if (!item.IsIncluded && elem.IsUnderHiddenUISingle())
                {
                    return false;
                }
            }

            XElement classElem = elem.GetClass();
            if (classElem != null)
            {
                string className = classElem.GetClassName();
                if (!elem.IsUnderSingleClass())
                {
                    latestIndex = 0;
                    if (lindexDiff > 0)
                    {
                        latestIndex = GetAvailableIndex(path.Substring(0, lindexDiff), path, keyToLocateSelection);
                    }
                }
                else
                {
                    latestIndex = 0;
                    if (lindexDiff > 0)
                    {
                        bool isHandled = false;
                        try
                        {
                            string prefix = path.Substring(0, lindexDiff);
                            // When no selected item with the same name exists under the prefix,
                            // First throws. isHandled then stays false and the free-index search
                            // is used.
                            XElement sameLevelItem = _currentTree.Descendants(CoreTags.ITEM).Where(e => e.GetIsSelected() && e.GetPath().IndexOf(prefix) == 0 && e.GetName() == elem.GetName()).First();
                            if (sameLevelItem != null)
                            {
                                int beginIndex = sameLevelItem.GetPath().IndexOf(":", prefix.Length);
                                int endIndex = sameLevelItem.GetPath().IndexOf(":", beginIndex + 1);
                                latestIndex = Convert.ToInt32(sameLevelItem.GetPath().Substring(beginIndex + 1, endIndex - beginIndex - 1));
                                isHandled = true;
                            }
                        }
                        catch
                        {
                        }

                        if (!isHandled)
                        {
                            latestIndex = GetAvailableIndex(path.Substring(0, lindexDiff), path, keyToLocateSelection);
                        }
                    }
                }
            }

            configPathToSet = path;
            if (lindexDiff > 0)
            {
                // For example, "A:B:-1:ITEM|X" with index 2 becomes "A:B:2:ITEM|X".
                configPathToSet = configPathToSet.Replace(":-1:", ":" + latestIndex.ToString() + ":");
            }
            return true;
        }

        private XElement GetElementByPathFromExistingSelection(string keyToLocateSelection, string configPath)
        {
            return GetElementByPath(keyToLocateSelection, _selection, configPath);
        }

        /// <summary>
        /// Returns the first select with exactly this path among the selections found for the key,
        /// or null when those selections are missing.
        /// </summary>
        private static XElement GetElementByPath(string keyToLocateSelection, XDocument selection, string configPath)
        {
            XElement selections = selection.GetSelections(keyToLocateSelection);
            if (selections == null)
            {
                return null;
            }
            try
            {
                return selections.Elements(CoreTags.SELECT).Where(elem1 => elem1.GetPath() == configPath).FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Runs the full walk, and the order matters. Children are attached first, by bundle or
        /// plain rules. Deferred included items are mapped next, which needs the parent links made
        /// during the walk. Results are built last from the final tree.
        /// </summary>
        public void Proceed(ConfigTreeItem parent)
        {
            _rootTreeNode = parent;
            if (IsBundle)
            {
                ProceedBundleChildren(parent);
            }
            else
            {
                ProceedChildren(parent, 1, null);
            }

            ProceedIncluded();
            FillRetList(parent);
        }

        /// <summary>
        /// Builds a nested selections block for one bundle member from its precomputed item path.
        /// The member's SyncKey goes in as the header's product model.
        /// </summary>
        private XElement CreateFastChild(ConfigTreeItem child)
        {
            return new XElement(CoreTags.SELECTIONS,
                            CreateHeader(child.SyncKey),
                            CreateSelectItem(child.IPToCPInfo.ItemPath, child.Quantity, CoreValues.USER)
                        );
        }

        /// <summary>
        /// Builds a whole bundle in one request from members that already carry IPToCPInfo, with no
        /// per-item matching. Members without that info are left out. The tree is set and results
        /// are built only when the reply parses. Otherwise the state keeps its previous tree, and
        /// _retList stays unchanged.
        /// </summary>
        public void FastBundle(ConfigTreeItem parent, int priceListID)
        {
            string bundlePartNumber = parent.ProductName;
            int quantity = 1;
            _rootTreeNode = parent;

            this._priceListID = priceListID.ToString();
            _rootProductType = ProductType.Bundle;
            _rootProductTypeStr = null;
            _rootPrice = default(decimal);
            _selection = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                        new XElement(CoreTags.SELECTIONSGROUP,
                            CreateBundleHeader(bundlePartNumber),
                            CreateSelectItem(bundlePartNumber, quantity, CoreValues.USER),
                            parent.Children.Where(cur => cur.IPToCPInfo != null).Select(cur => CreateFastChild(cur))
                        )
                    );

            string request = _selection.ToUTF8String();
            string output = string.Empty;
            GetResponse(SelectURL, request, out output);
            if (!string.IsNullOrEmpty(output))
            {
                try
                {
                    _currentTree = XDocument.Parse(output);
                    FillRetList(parent);
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Lists the bundle's categories that contain items, each with its min and max counts, and
        /// each item's part number, path, min, max, discount, product model and raw terms. It
        /// returns null without a tree or majorline, and an empty list when no category has items.
        /// </summary>
        public LinkedList<BundleCategoryInfo> GetBundledInfo()
        {
            if (_currentTree == null)
            {
                return null;
            }
            XElement maireline = _currentTree.Descendants(CoreTags.MAJORLINE).FirstOrDefault();
            if (maireline == null)
            {
                return null;
            }

            IEnumerable<XElement> catWithItem = maireline.XPathSelectElements(CoreTags.CATEGORY_UNDER_ROOT_CLASSES);
            LinkedList<BundleCategoryInfo> retList = new LinkedList<BundleCategoryInfo>();
            foreach (XElement categoryElem in catWithItem)
            {
                IEnumerable<XElement> itemElems = categoryElem.Elements(CoreTags.ITEM);
                if (itemElems.Any())
                {
                    BundleCategoryInfo nfo = new BundleCategoryInfo()
                    {
                        ConfigPath = categoryElem.GetPath(),
                        MinInBundle = categoryElem.GetIntNamedValue("min"),
                        MaxInBundle = categoryElem.GetIntNamedValue("max"),
                        Items = new LinkedList<BundleInfoConfigCoreItem>()
                    };
                    retList.AddLast(nfo);
                    foreach (XElement item in itemElems)
                    {

                        BundleInfoConfigCoreItem currentItem = new BundleInfoConfigCoreItem() { PartNumber = item.GetName(), ConfigPath = item.GetPath() };
                        if (currentItem != null)
                        {
                            currentItem.MinInBundle = item.GetIntNamedValue("min");
                            currentItem.MaxInBundle = item.GetIntNamedValue("max");
                            currentItem.BundleDiscount = item.GetDecimalNamedValue("bundlediscount");
                            currentItem.ProductModel = item.GetNamedValue(CoreTags.PRODUCT_MODEL);
                            currentItem.XAASTerm = item.Elements().FirstOrDefault(cur => cur.Name.LocalName == "xaasterms")?.ToString();
                            nfo.Items.AddLast(currentItem);
                        }
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Splits one reply item into a user entry and a system entry by its two quantities. For
        /// example, user 2 and system 1 give two entries. The first loses its Defaulted flag, and
        /// the pair is stored in _splitedItems. Zero quantities produce no entry.
        /// </summary>
        protected ICollection<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem> Create(XElement elem, bool isFirst)
        {
            List<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem> ret = new List<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem>();
            int qty = elem.GetUserQty();
            if (qty > 0)
            {
                Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem item = CreateSingle(elem, isFirst, false, qty);
                if (item != null)
                {
                    ret.Add(item);
                }
            }

            qty = elem.GetSystemQty();
            if (qty > 0)
            {
                Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem item = CreateSingle(elem, isFirst, true, qty);
                if (item != null)
                {
                    ret.Add(item);
                }

                if (ret.Count == 2)
                {
                    if (ret.First().CCWFlags != null)
                    {
                        ret.First().CCWFlags.Defaulted = false;
                    }
                }
            }

            if (ret.Count == 2)
            {
                _splitedItems.Add(ret.First(), ret.Last());
            }
            return ret;
        }

        /// <summary>
        /// Builds one result item from a reply element. Sequence numbers come from the shared
        /// counter. The root keeps the root product type, system entries become System and user
        /// entries become Option. For a split item the system entry is created second, so its
        /// sequence overwrites the user entry's value in pathToIndexMap.
        /// </summary>
        protected Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem CreateSingle(XElement elem, bool isFirst, bool bIsSystem, int ElemQty)
        {
            if (elem == null)
            {
                return null;
            }

            if (ElemQty <= 0)
            {
                return null;
            }

            Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem ret = GenerateConfigCoreItem();
            ret.ConfigPath = elem.GetPath();
            ret.PartNumber = elem.GetName();
            ret.Description = elem.GetNamedValue(CoreTags.DESCRIPTION);
            ret.Price = elem.GetPrice();
            decimal ExtendedPrice = elem.GetExtendedPrice();
            // A zero or negative extended price is not copied, so the item keeps whatever default
            // its type sets.
            if (ExtendedPrice > 0)
            {
                ret.ExtendedPrice = ExtendedPrice;
            }

            ret.UnitOfMeasure = elem.Parent?.GetNamedValue("unitOfMeasure");
            ret.ChargeType = elem.Parent?.GetNamedValue("chargeType");
            XElement item = elem.Element(CoreTags.PATH);
            ret.PathMapping = item != null && item.Attribute(CoreAttributes.MAPPING) != null ? item.Attribute(CoreAttributes.MAPPING).Value : null;
            ret.SequencePerIndex = ++indexCounter;
            ret.ProductType = isFirst ? _rootProductType : (bIsSystem ? ProductType.System : ProductType.Option);
            if (isFirst)
            {
                ret.COREProductType = _rootProductTypeStr;
            }

            ret.Qty = ElemQty;
            ret.IsIncluded = bIsSystem;

            ret.IsServicable = elem.GetNamedValue(CoreTags.SERVICEABLE) == CoreValues.TRUE;
            ret.CCWFlags = SetCCWFlags(elem);

            pathToIndexMap[ret.ConfigPath] = ret.SequencePerIndex;
            if (isFirst)
            {
                pathToIndexMap[string.Empty] = ret.SequencePerIndex;
            }
            // Only hierarchical items from an overriding GenerateConfigCoreItem get split flags.
            // In a bundle, instance children directly under the root are left out.
            if (ret is ConfigCoreItemHierarchical)
            {

                if (IsBundle)
                {
                    ((ConfigCoreItemHierarchical)ret).ShouldBeSplited = elem.IsChildOfInstanceButNotUnderRoot() && elem.IsConfigurable();
                }
                else
                {
                    ((ConfigCoreItemHierarchical)ret).ShouldBeSplited = elem.IsChildOfInstance() && elem.IsConfigurable();
                }

                if (((ConfigCoreItemHierarchical)ret).ShouldBeSplited)
                {
                    ((ConfigCoreItemHierarchical)ret).HandleAsLeaf = !elem.HasClassOrNonHiddenOptionAndCheckQty();
                }
            }

            XNamespace stUrn = "urn:q1fy16";
            XElement xaasOnResponse = elem.Element(stUrn + "xaasterms");
            if (xaasOnResponse != null)
            {
                // The majorline, or a bundle member directly under the root, gets a full request
                // rebuilt with ids, unless the element marks itself as a bundle. Any other element
                // gets only its terms node converted.
                bool needToAddIdsInfo = !elem.AmIBundleByAttribute() && ((elem.Name == CoreTags.MAJORLINE) || (IsBundle && elem.IsChildOfInstancenderRoot()));
                XDocument xaasReq = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                    needToAddIdsInfo ? elem.CreateXAASRequestFromResponse(null, GetPLID(), null, false) : xaasOnResponse.CreateXAASNode(false, null)
                    );
                ret.XAASRequest = xaasReq.ToString();
                ret.XAASResponse = needToAddIdsInfo ? elem.ToString() : xaasOnResponse.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Converts the stored price list id. An empty, non-numeric or overflowing value gives 0.
        /// </summary>
        protected virtual int GetPLID()
        {
            try
            {
                if (!string.IsNullOrEmpty(this._priceListID))
                {
                    return Convert.ToInt32(this._priceListID);
                }
            }
            catch
            {
            }

            return 0;
        }
        /// <summary>
        /// Reads special flags from a reply element. An element with its own redundancy flag gets
        /// only HasRedundancy. Otherwise Redundant is set when any ancestor is flagged redundant,
        /// and IsMainRedundant when the grandparent is. Defaulted is read in either case.
        /// </summary>
        private CCWSpecialFlags SetCCWFlags(XElement elem)
        {
            if (elem == null)
            {
                return null;
            }

            CCWSpecialFlags ret = new CCWSpecialFlags();
            XElement hasRedundencyElem = elem.Element("hasredundancy");
            if (hasRedundencyElem != null && hasRedundencyElem.Value == "true")
            {
                ret.HasRedundancy = true;
            }
            else
            {
                XElement parentElem = elem.Parent;
                while (parentElem != null)
                {
                    XElement isRedundentElem = parentElem.Element("redundant");
                    if (isRedundentElem != null && isRedundentElem.Value == "true")
                    {
                        ret.Redundant = true;
                        break;
                    }

                    parentElem = parentElem.Parent;
                }

                if ((elem.Parent != null) && (elem.Parent.Parent != null))
                {
                    XElement isMainRedundentElem = elem.Parent.Parent.Element("redundant");
                    if (isMainRedundentElem != null && isMainRedundentElem.Value == "true")
                    {
                        ret.IsMainRedundant = true;
                    }
                }
            }

            XElement defaultedElem = elem.Element("defaulted");
            if (defaultedElem != null && defaultedElem.Value == "true")
            {
                ret.Defaulted = true;
            }

            return ret;
        }

        /// <summary>
        /// Factory hook. An override returning ConfigCoreItemHierarchical is what enables the split
        /// flags in CreateSingle.
        /// </summary>
        public virtual Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem GenerateConfigCoreItem()
        {
            return new Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem();
        }

        /// <summary>
        /// A bundle with no children is seeded from the service instead. Otherwise each child is
        /// searched for under the bundle and attached through ProceedBundleChild.
        /// </summary>
        private void ProceedBundleChildren(ConfigTreeItem parent)
        {
            if (parent.Children == null || parent.Children.Count == 0)
            {
                GenerateIntialBundle(parent);
                return;
            }

            foreach (ConfigTreeItem child in parent.Children)
            {
                _ChildToParentRelation[child] = parent;
                IEnumerable<XElement> childItems = SearchForItem(parent, child);
                if (childItems != null)
                {
                    ProceedBundleChild(parent, child, childItems, 0, false, null);
                    _unmatchedItem.AddLast(child);
                }
            }
        }

        /// <summary>
        /// Adds a terms section to a header, copying the prepay selection, the default initial,
        /// renewal and billing choices, and the requested start date from xaas under the given
        /// country. It does nothing without terms or a country, and it returns true in every case.
        /// </summary>
        private bool CreateXAASSection(XElement header, XElement xaas, string installCountry)
        {
            if (xaas != null && !string.IsNullOrEmpty(installCountry))
            {
                XNamespace stUrn = "urn:q4fy15";
                XElement xaasterms = xaas.Element("terms");
                string xaasprepay = xaasterms?.Element("prepay")?.Attribute("selected")?.Value;
                string xaasinitial = xaasterms?.Element("initial")?.Attribute("default")?.Value;
                string xaasrenewal = xaasterms?.Element("renewal")?.Attribute("default")?.Value;
                string xaasbillingModel = xaasterms?.Element(stUrn + "billingModel")?.Attribute("default")?.Value;
                string xaasstartdate = xaas.Element("startdate")?.Attribute("requested")?.Value;
                header.Add(
                    new XElement("xaasterms",
                        new XElement("servicetocountry", new XAttribute("name", installCountry)),
                        new XElement("terms",
                            new XElement("prepay", new XAttribute("selected", xaasprepay)),
                            new XElement("initial", new XAttribute("selected", xaasinitial)),
                            new XElement("renewal", new XAttribute("selected", xaasrenewal)),
                            new XElement(stUrn + "billingModel", new XAttribute("selected", xaasbillingModel))
                            ),
                        new XElement("startdate", new XAttribute("requested", xaasstartdate))
                        )
                    );
            }

            return true;
        }

        /// <summary>
        /// Seeds a bundle with no children. When the reply already holds instances, each category
        /// item is selected again at its own path and user quantity. Otherwise, if the communicator
        /// allows it, each category with a positive minimum gets its items' minimum quantities.
        /// Categories whose items' minimums add up to more than the category minimum are skipped.
        /// </summary>
        protected void GenerateIntialBundle(ConfigTreeItem parent)
        {
            XElement majorline = _currentTree != null ? (_currentTree.Descendants(CoreTags.MAJORLINE)?.FirstOrDefault()) : null;

            if (majorline != null)
            {
                IEnumerable<XElement> instances = majorline.Elements(CoreTags.INSTANCE);
                if (instances != null && instances.Any())
                {
                    var query = from itemWithin in instances.Elements(CoreTags.CATEGORY).Elements(CoreTags.ITEM) select new[] { itemWithin };
                    foreach (XElement[] elems in query)
                    {
                        ProceedBundleChild(parent, null, elems, 0, true, null);
                    }
                    return;
                }
            }

            if (_communicator != null && _communicator.IsGenerateInitialBundle())
            {
                LinkedList<BundleCategoryInfo> info = GetBundledInfo();
                if (info == null)
                {
                    return;
                }

                foreach (BundleCategoryInfo cur in info)
                {
                    if (cur.MinInBundle <= 0 || cur.Items == null)
                    {
                        continue;
                    }

                    if (cur.Items.Any())
                    {
                        // For example, a category minimum of 2 with item minimums 1 and 1 gets
                        // both items at quantity 1, while item minimums 2 and 1 add up to 3 and
                        // skip the category.
                        if (cur.Items.Sum(cur1 => cur1.MinInBundle) > cur.MinInBundle)
                        {
                            continue;
                        }
                    }

                    int totQty = 0;
                    foreach (BundleInfoConfigCoreItem item in cur.Items)
                    {
                        if (item.MinInBundle <= 0)
                        {
                            continue;
                        }
                        if (totQty > cur.MinInBundle)
                        {
                            break;
                        }

                        if (_currentTree != null)
                        {
                            XElement maireline = _currentTree.Descendants(CoreTags.MAJORLINE)?.FirstOrDefault();
                            if (maireline != null)
                            {
                                IEnumerable<XElement> itemElems = maireline.XPathSelectElements(CoreTags.ITEM_UNDER_ROOT_CLASSES).Where(cur1 => cur1.GetPath() == item.ConfigPath);
                                if (itemElems != null)
                                {
                                    XElement parentElem = !string.IsNullOrEmpty(item.XAASTerm) ? XElement.Parse(item.XAASTerm) : null;
                                    ProceedBundleChild(parent, null, itemElems, item.MinInBundle, false, parentElem);
                                    totQty += item.MinInBundle;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries the candidate elements in order and adds the first that works as its own nested
        /// selections block in the group request. After that success it recurses into the item's
        /// children, using the new path as their container key. A seeding call with no item stops
        /// after the first success. An empty reply moves on to the next candidate.
        /// </summary>
        private void ProceedBundleChild(ConfigTreeItem parent, ConfigTreeItem item, IEnumerable<XElement> elems, int Qty, bool bTakeConfigPathFromSource, XElement xaas)
        {
            foreach (XElement elem in elems)
            {
                string path = elem.GetPath();
                string productModel = elem.Element(CoreTags.PRODUCT_MODEL) != null ? elem.Element(CoreTags.PRODUCT_MODEL).Value : string.Empty;
                string configPath = bTakeConfigPathFromSource ? (elem.GetPath()) : string.Empty;
                int latestIndex = -1;
                if (!string.IsNullOrEmpty(configPath) || GenerateConfigPath(item, elem, CoreTags.SELECTIONSGROUP, out configPath, out latestIndex))
                {
                    if (!string.IsNullOrEmpty(configPath))
                    {
                        // The quantity is the source's user quantity when copying, or else item
                        // quantity times bundle quantity (the seeding Qty takes the place of the
                        // item quantity). For example, 2 × 3 = 6.
                        XElement toAdd = CreateSelectItem(configPath, bTakeConfigPathFromSource ? elem.GetUserQty() : ((item != null ? item.Quantity : Qty) * parent.Quantity), CoreValues.USER);
                        if (!string.IsNullOrEmpty(productModel) && !bTakeConfigPathFromSource)
                        {
                            // The mapping attribute joins model and index, for example "M:0", and
                            // appears only on generated paths.
                            toAdd.Element(CoreTags.PATH).Add(new XAttribute(CoreAttributes.MAPPING, productModel + ":" + latestIndex.ToString()));
                        }
                        XElement newSelections = new XElement(CoreTags.SELECTIONS,
                            !string.IsNullOrEmpty(productModel) ? CreateHeader(productModel) : CreateNoProductModelHeader(),
                            toAdd);

                        if (xaas != null)
                        {
                            XElement headerInternal = newSelections?.Element(CoreTags.HEADER);
                            if (headerInternal != null)
                            {
                                CreateXAASSection(headerInternal, xaas, parent.InstallCountry);
                            }
                        }

                        XDocument doc = new XDocument(_selection);
                        doc.Element(CoreTags.SELECTIONSGROUP).Add(newSelections);
                        string request = doc.ToUTF8String();
                        string output = string.Empty;
                        GetResponse(SelectURL, request, out output);
                        if (!string.IsNullOrEmpty(output))
                        {
                            XDocument newTree = XDocument.Parse(output);
                            AttachAtomic(item, elem, null, configPath, newSelections, newTree);
                            if (item == null)
                            {
                                break;
                            }

                            ProceedChildren(item, parent.Quantity, configPath);
                            return;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Attaches a parent's children and then recurses into those that succeeded. There are
        /// three passes over the children. Failures are retried once, because earlier attaches can
        /// open new places. Minimum-order pools are handled next, and a last pass sends remaining
        /// failures to _unmatchedItem. Children of redundant copies are never attached.
        /// </summary>
        private void ProceedChildren(ConfigTreeItem parent, int quantity, string keyToLocateSelection)
        {
            if (redundentParts.ContainsKey(parent))
            {
                return;
            }

            // Quantities multiply down the tree. For example, called with 1 on a parent of
            // quantity 2, a child of quantity 3 is selected as 1×2×3 = 6.
            int total_qty = quantity * parent.Quantity;
            if (parent.Children == null)
            {
                return;
            }
            Dictionary<string, int> classToLatestIndex = new Dictionary<string, int>();

            foreach (ConfigTreeItem child in parent.Children)
            {
                _ChildToParentRelation[child] = parent;
            }


            LinkedList<ConfigTreeItem> succseeded = new LinkedList<ConfigTreeItem>();
            LinkedList<ConfigTreeItem> unmatched = new LinkedList<ConfigTreeItem>();
            LinkedList<ConfigTreeItem> unmathecInternal = new LinkedList<ConfigTreeItem>();
            Dictionary<string, RedundencyInfo> redundencyMap = new Dictionary<string, RedundencyInfo>();
            Dictionary<string, LinkedList<ROQViolationInfo>> roqViolated = new Dictionary<string, LinkedList<ROQViolationInfo>>();
            ProceedAttachForGivenCollection(parent, parent.Children, total_qty, succseeded, unmatched, classToLatestIndex, redundencyMap, keyToLocateSelection, roqViolated);
            ProceedAttachForGivenCollection(parent, unmatched, total_qty, succseeded, unmathecInternal, classToLatestIndex, redundencyMap, keyToLocateSelection, roqViolated);

            HandleROQVilated(parent, roqViolated, total_qty, keyToLocateSelection);

            ProceedAttachForGivenCollection(parent, unmathecInternal, total_qty, succseeded, null, classToLatestIndex, redundencyMap, keyToLocateSelection, roqViolated);

            foreach (ConfigTreeItem item in succseeded)
            {
                ProceedChildren(item, total_qty, keyToLocateSelection);
            }
        }

        /// <summary>
        /// True when the item or any descendant carries a service item.
        /// </summary>
        private bool ContainsService(ConfigTreeItem item)
        {
            if (item == null)
            {
                return false;
            }
            if (item.ServiceItem != null)
            {
                return true;
            }

            if (item.Children == null)
            {
                return false;
            }

            foreach (ConfigTreeItem cur in item.Children)
            {
                if (ContainsService(cur))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when the item and every descendant are included and none of them carries a
        /// subscription. Such items are deferred rather than selected. For the root parent the
        /// whole reply is scanned first. If a redundancy-capable item has the same name, the item
        /// is marked suspect and attached normally instead.
        /// </summary>
        private bool IsEntireIncluded(ConfigTreeItem parent, ConfigTreeItem item)
        {
            if (item == null)
            {
                return false;
            }

            if (!item.IsIncluded)
            {
                return false;
            }

            if (item.SubscriptionItem != null)
            {
                return false;
            }

            if (parent != null)
            {
                COREItemInfo info = null;
                XContainer container = null;
                if (_mapTreeToConfigPathMap.TryGetValue(parent, out info) && info != null)
                {
                    GetElementByConfigPath(info.ConfigPath, info.ContainerPath, _currentTree);
                }
                else
                    if (parent == _rootTreeNode)
                {
                    container = _currentTree;
                }

                if (container != null)
                {
                    IEnumerable<XElement> elements = container.Descendants(CoreTags.ITEM).Where(elem => elem.IsRedundancyavailable() && elem.GetName() == item.ProductName);
                    if (elements != null && elements.Count() > 0)
                    {
                        if (!_redundencySuspect.Contains(item))
                        {
                            _redundencySuspect.Add(item);
                        }
                        return false;
                    }
                }
            }

            if (item.Children == null)
            {
                return true;
            }

            foreach (ConfigTreeItem child in item.Children)
            {
                // Descendants are checked with a null parent, so the redundancy scan applies only
                // at the top level.
                if (!IsEntireIncluded(null, child))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Pools failed items by product name so they can meet a minimum order quantity. For each
        /// pooled path with ROQ 1 or more, items are taken from the front until their quantities
        /// add up. For example, with ROQ 4 and items of 2, 2 and 1, the first two make 4 and are
        /// attached as one synthetic item. With items of 3 and 2 the sum reaches 5, so nothing is
        /// attached and both are used up.
        /// </summary>
        private void HandleROQVilated(ConfigTreeItem parent, Dictionary<string, LinkedList<ROQViolationInfo>> roqViolated, int quantity, string keyToLocateSelection)
        {
            foreach (KeyValuePair<string, LinkedList<ROQViolationInfo>> cur in roqViolated)
            {
                SortedSet<string> allPathesToSearchIn = new SortedSet<string>();
                LinkedList<ConfigTreeItem> originalList = new LinkedList<ConfigTreeItem>();
                foreach (ROQViolationInfo info in cur.Value)
                {
                    foreach (string cfgPath in info.configPathList)
                    {
                        if (!allPathesToSearchIn.Contains(cfgPath))
                        {
                            allPathesToSearchIn.Add(cfgPath);
                        }
                    }
                    originalList.AddLast(info.TreeItem);
                }

                foreach (string path in allPathesToSearchIn)
                {
                    XElement componentAttachElem = GetElementByConfigPathSimple(path, keyToLocateSelection, _currentTree);
                    if (componentAttachElem != null)
                    {
                        int roq = componentAttachElem.GetROQ();
                        if (roq >= 1)
                        {
                            int addedQty = 0;
                            FictiveTreeItem toAdd = new FictiveTreeItem() { ProductName = cur.Key, Quantity = roq, IsIncluded = false };
                            while (originalList.Count > 0 && addedQty != roq)
                            {
                                ConfigTreeItem affectedItem = originalList.First.Value;
                                originalList.RemoveFirst();
                                toAdd.AssociatedItems.AddLast(affectedItem);
                                addedQty += affectedItem.Quantity;
                            }

                            if (addedQty == roq)
                            {
                                AttachSingle(null, toAdd, quantity, componentAttachElem, null, keyToLocateSelection);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether a mapped item's reply element sat under an option. Unmapped or null
        /// items give false.
        /// </summary>
        private bool IsUnderOption(ConfigTreeItem parent)
        {
            if (parent == null)
            {
                return false;
            }

            COREItemInfo info = null;
            if (!_mapTreeToConfigPathMap.TryGetValue(parent, out info))
            {
                return false;
            }

            if (info == null)
            {
                return false;
            }

            return info.IsUnderOption;
        }

        /// <summary>
        /// Synthetic item that stands for several real items merged to meet a minimum order
        /// quantity. FillSyncAndServiceInfo follows AssociatedItems so each real item's keys and
        /// services still reach the result.
        /// </summary>
        private class FictiveTreeItem : ConfigTreeItem
        {
            public LinkedList<ConfigTreeItem> AssociatedItems { get; set; }
            public FictiveTreeItem()
            {
                AssociatedItems = new LinkedList<ConfigTreeItem>();
            }
        }

        /// <summary>
        /// Returns deep copies that have no parent, kept in the same order.
        /// </summary>
        private IEnumerable<XElement> CopyCollectionOfElemenst(IEnumerable<XElement> col)
        {
            LinkedList<XElement> ret = new LinkedList<XElement>();
            foreach (XElement item in col)
            {
                XElement newItem = new XElement(item);
                ret.AddLast(newItem);
            }

            return ret;
        }

        /// <summary>
        /// Works in two phases. All items are searched before any is attached, so later attaches
        /// cannot change which candidates an item gets. Fully included items are set aside per
        /// container. The search tries the parent, then the grandparent, then a recorded redundancy
        /// source. Each item takes its first candidate that attaches.
        /// </summary>
        private void ProceedAttachForGivenCollection(ConfigTreeItem parent, IEnumerable<ConfigTreeItem> collectionToIterate, int quantity,
            LinkedList<ConfigTreeItem> succseededList, LinkedList<ConfigTreeItem> unmatchedList,
            Dictionary<string, int> classToLatestIndex, Dictionary<string, RedundencyInfo> redundencyMap, string keyToLocateSelection, Dictionary<string, LinkedList<ROQViolationInfo>> roqViolated)
        {
            Dictionary<ConfigTreeItem, IEnumerable<XElement>> searchResults = new Dictionary<ConfigTreeItem, IEnumerable<XElement>>();

            foreach (ConfigTreeItem item in collectionToIterate)
            {
                if (IsEntireIncluded(parent, item))
                {
                    LinkedList<ConfigTreeItem> subList = null;
                    string keyToProccedWith = (keyToLocateSelection != null ? keyToLocateSelection : string.Empty);
                    if (!_includedItemsList.TryGetValue(keyToProccedWith, out subList))
                    {
                        subList = new LinkedList<ConfigTreeItem>();
                        _includedItemsList[keyToProccedWith] = subList;
                    }
                    subList.AddLast(item);
                    continue;
                }

                IEnumerable<XElement> childItems = SearchForItem(parent, item);
                if (childItems == null)
                {
                    //Not found under the parent: search one level up
                    ConfigTreeItem parentOfParent = GetParent(parent);
                    if (parentOfParent != null)
                    {
                        childItems = SearchForItem(parentOfParent, item);
                    }

                    if (childItems == null)
                    {

                        if (redundencyMap != null)
                        {
                            RedundencyInfo info = null;
                            if (redundencyMap.TryGetValue(item.ProductName, out info))
                            {
                                childItems = SearchForItem(parent, info.Source);
                            }
                        }

                        if (childItems == null)
                        {
                            if (unmatchedList != null)
                            {
                                unmatchedList.AddLast(item);
                            }

                            continue;
                        }
                    }
                }
                searchResults[item] = childItems;
            }

            foreach (KeyValuePair<ConfigTreeItem, IEnumerable<XElement>> cur in searchResults)
            {
                bool bFound = false;
                ROQViolationInfo violationInfo = null;
                foreach (XElement elem in cur.Value)
                {
                    if (AttachSingle(classToLatestIndex, cur.Key, quantity, elem, redundencyMap, keyToLocateSelection))
                    {
                        succseededList.AddLast(cur.Key);
                        bFound = true;
                        break;
                    }
                    else
                    {
                        // Candidates with a minimum order quantity are remembered, so a lone item
                        // that is too small can still be pooled with same-named siblings.
                        if (elem.GetROQ() >= 1)
                        {
                            if (violationInfo == null)
                            {
                                violationInfo = new ROQViolationInfo() { TreeItem = cur.Key };
                            }
                            violationInfo.configPathList.AddLast(elem.GetPath());
                        }
                    }
                }

                // Failures go to the minimum-order pool when they met such a candidate. Otherwise
                // they go to the pass's unmatched list, or to _unmatchedItem on the last pass,
                // where that list is null.
                if (!bFound)
                {
                    if (violationInfo != null && roqViolated != null)
                    {
                        LinkedList<ROQViolationInfo> addedOrExisting = null;
                        if (!roqViolated.TryGetValue(cur.Key.ProductName, out addedOrExisting) || addedOrExisting == null)
                        {
                            addedOrExisting = new LinkedList<ROQViolationInfo>();
                            roqViolated[cur.Key.ProductName] = addedOrExisting;
                        }
                        addedOrExisting.AddLast(violationInfo);
                    }
                    else
                        if (unmatchedList != null)
                    {
                        unmatchedList.AddLast(cur.Key);
                    }
                    else
                    {
                        _unmatchedItem.AddLast(cur.Key);
                    }
                }
            }
        }

        /// <summary>
        /// First product model value anywhere in the reply. The catch returns empty when there is
        /// none.
        /// </summary>
        private static string GetProductValue(XDocument resDoc)
        {
            try
            {
                return resDoc.Descendants(CoreTags.PRODUCT_MODEL).Select(elem1 => elem1.Value).First();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// True only when the first bundle element's value equals the true constant. No bundle
        /// element gives false.
        /// </summary>
        private static bool IsBundleDoc(XDocument respDoc)
        {
            try
            {
                return respDoc.Descendants(CoreTags.BUNDLE).Select(elem1 => elem1.Value).First() == CoreValues.TRUE;
            }
            catch
            {
                return false;
            }
        }

        internal bool IsNotConfigurable(XDocument respDoc)
        {
            return respDoc.Descendants(CoreTags.CONFIGURABLE).Select(elem1 => elem1.Value).FirstOrDefault() == CoreValues.FALSE;
        }

        /// <summary>
        /// True when the price-list search finds a majorline. bIsEmptyResp stays true only when the
        /// reply text is empty, so a parse failure gives false with the flag cleared.
        /// </summary>
        internal bool IsPartNumberSupportedInPL(string partNumber, int priceListID, ref bool bIsEmptyResp)
        {
            bIsEmptyResp = true;
            string fullURL = "/search/majorline?name=" + HttpUtility.UrlEncode(partNumber);
            fullURL += ("&price=" + priceListID.ToString());
            string output = string.Empty;
            GetResponse(fullURL, string.Empty, out output);
            if (string.IsNullOrEmpty(output))
            {
                return false;
            }

            bIsEmptyResp = false;
            try
            {
                XDocument doc = XDocument.Parse(output);
                return doc?.Element(CoreTags.MAJORLINESSEARCHRESPONSE)?.Element(CoreTags.MAJORLINE) != null;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Asks the search service about a part and fills the out values. The type is Bundle when
        /// the reply says so. A spare, or an item with no model that is marked not configurable,
        /// becomes NoProduct. Anything else becomes Server. An empty reply gives null with
        /// isEmptyResponse set. A parse or lookup failure gives an empty string, and the values set
        /// before the failure stay.
        /// </summary>
        internal string GetProductModel(string partNumber, int priceListID, ref ProductType rootProductType, ref decimal price, ref string ProductTypeStr, ref bool isXAAS, ref string initPath, ref bool isEmptyResponse)
        {
            string fullURL = "/search/majorline?name=" + HttpUtility.UrlEncode(partNumber);
            string request = string.Empty;
            ProductTypeStr = string.Empty;
            isEmptyResponse = false;
            string output = string.Empty;
            GetResponse(fullURL, request, out output);
            isXAAS = false;
            if (string.IsNullOrEmpty(output))
            {
                isEmptyResponse = true;
                return null;
            }

            try
            {
                XDocument resDoc = XDocument.Parse(output);
                string retVal = GetProductValue(resDoc);
                ProductTypeStr = GetItemTypeStr(resDoc);
                // For example, item type SPARE gives NoProduct, an empty model with configurable
                // FALSE gives NoProduct, and an empty model with configurable TRUE gives Server.
                rootProductType = (IsBundleDoc(resDoc) ? ProductType.Bundle : (((ProductTypeStr != CoreValues.SPARE) && !(string.IsNullOrEmpty(retVal) && IsNotConfigurable(resDoc))) ? ProductType.Server : ProductType.NoProduct));
                price = resDoc.Element(CoreTags.MAJORLINESSEARCHRESPONSE).Element(CoreTags.MAJORLINE).GetPrice();
                isXAAS = GetAdditinalInfo(resDoc) == "XAAS";
                initPath = GetPathForDoc(resDoc);
                return retVal;
            }
            catch
            {
                return string.Empty;
            }
        }

        private static string GetItemTypeStr(XDocument respDoc)
        {
            return respDoc.Descendants(CoreTags.ITEM_TYPE).Select(elem1 => elem1.Value).FirstOrDefault();
        }

        private static string GetAdditinalInfo(XDocument respDoc)
        {
            return respDoc.Descendants(CoreTags.ADDITIONALITEMINFO).Select(elem1 => elem1.Value).FirstOrDefault();
        }

        private static string GetPathForDoc(XDocument respDoc)
        {
            return respDoc.Descendants(CoreTags.PATH).Select(elem1 => elem1.Value).FirstOrDefault();
        }

        /// <summary>
        /// A missing tree counts as an error. Otherwise true when any message carries the type
        /// ERROR.
        /// </summary>
        public bool HasConfigErrors()
        {
            if (_currentTree == null)
            {
                return true;
            }

            return _currentTree.Descendants(CoreTags.MESSAGE).Any(cur => cur.Attribute(CoreAttributes.TYPE) != null && cur.Attribute(CoreAttributes.TYPE).Value == "ERROR");
        }
        /// <summary>
        /// Maps deferred included items that hold a service somewhere below them to their reply
        /// paths. No requests are sent, because the service already selected them, but FillRetList
        /// then finds them as sources.
        /// </summary>
        private void ProceedIncluded()
        {
            if (_includedItemsList == null)
            {
                return;
            }

            foreach (KeyValuePair<string, LinkedList<ConfigTreeItem>> item in _includedItemsList)
            {
                foreach (ConfigTreeItem cur in item.Value)
                {
                    ProceedIncluded(item.Key, cur);
                }
            }
        }

        /// <summary>
        /// Items without a service, or without a recorded parent, are not mapped.
        /// </summary>
        private void ProceedIncluded(string containerkey, ConfigTreeItem item)
        {
            if (item == null)
            {
                return;
            }

            if (!ContainsService(item))
            {
                return;
            }

            ConfigTreeItem parent = GetParent(item);
            if (parent == null)
            {
                return;
            }

            ProceedIncluded(containerkey, parent, item);
        }

        /// <summary>
        /// Maps the item to the first matching element and then recurses into its children,
        /// recording their parent links on the way. It returns false when any descendant is not
        /// found, but it keeps mapping the others.
        /// </summary>
        private bool ProceedIncluded(string containerkey, ConfigTreeItem parent, ConfigTreeItem item)
        {
            IEnumerable<XElement> childItems = SearchForItem(parent, item);
            if (childItems == null)
            {
                return false;
            }

            try
            {
                XElement elem = childItems.First();
                if (elem != null)
                {
                    string path = elem.GetPath();
                    if (!string.IsNullOrEmpty(path))
                    {
                        FillAttachMaps(containerkey, item, elem, path);
                        if (item.Children == null)
                        {
                            return true;
                        }
                        bool bSucc = true;
                        foreach (ConfigTreeItem child in item.Children)
                        {
                            _ChildToParentRelation[child] = item;
                            if (!ProceedIncluded(containerkey, item, child))
                            {
                                bSucc = false;
                            }
                        }
                        return bSucc;
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Converts each item's container path into that container's sequence number. Paths with no
        /// recorded item leave the value unchanged. In non-bundles the empty path resolves to the
        /// root.
        /// </summary>
        protected void UpdateContainerSequense(Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem, string> mapConfigItemToString)
        {
            foreach (KeyValuePair<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem, string> item in mapConfigItemToString)
            {
                decimal seq = -1;
                if (pathToIndexMap.TryGetValue(item.Value, out seq))
                {
                    item.Key.ContainerSequencePerIndex = seq;
                }
            }
        }

        /// <summary>
        /// Copies a source tree item's data onto a result item. Sync keys are added without
        /// duplicates. The discount percent is overwritten, so the last source wins. A synthetic
        /// pooled item also passes on the data of each real item it stands for.
        /// </summary>
        private static void FillSyncAndServiceInfo(ConfigCoreItem cur, ConfigTreeItem item1)
        {
            if (!string.IsNullOrEmpty(item1.SyncKey))
            {
                if (cur.SyncKeys == null)
                {
                    cur.SyncKeys = new LinkedList<string>();
                }

                if (!cur.SyncKeys.Contains(item1.SyncKey))
                {
                    cur.SyncKeys.AddLast(item1.SyncKey);
                }
            }

            cur.DiscountPercent = item1.DiscountPercent;
            UpdateServiceInfo(cur, item1);

            FictiveTreeItem fictiveItem = item1 as FictiveTreeItem;
            if (fictiveItem != null)
            {
                foreach (ConfigTreeItem associated in fictiveItem.AssociatedItems)
                {
                    FillSyncAndServiceInfo(cur, associated);
                }
            }
        }

        /// <summary>
        /// The first service is copied, and a later one with the same product name and total
        /// duration only adds its sync keys. Any other service is ignored. Subscriptions follow the
        /// same rule by product name alone.
        /// </summary>
        internal static void UpdateServiceInfo(ConfigCoreItem cur, ConfigTreeItem item1)
        {
            if (item1.ServiceItem != null)
            {
                if (cur.ServiceItem == null)
                {
                    cur.ServiceItem = new ServiceItem(item1.ServiceItem);
                }
                else
                if (cur.ServiceItem.ProductName == item1.ServiceItem.ProductName && cur.ServiceItem.TotalDurationMonth() == item1.ServiceItem.TotalDurationMonth())
                {
                    cur.ServiceItem.AddSyncKeys(item1.ServiceItem);
                }
            }

            if (item1.SubscriptionItem != null)
            {
                if (cur.SubscriptionItem == null)
                {
                    cur.SubscriptionItem = new ServiceItem(item1.SubscriptionItem);
                    return;
                }

                if (cur.SubscriptionItem.ProductName == item1.SubscriptionItem.ProductName)
                {
                    cur.SubscriptionItem.AddSyncKeys(item1.SubscriptionItem);
                }
            }
        }


        /// <summary>
        /// Header for a nested block without a product model. It carries only the price id when one
        /// is set.
        /// </summary>
        protected XElement CreateNoProductModelHeader()
        {
            if (string.IsNullOrEmpty(_priceListID))
            {
                return new XElement(CoreTags.HEADER);
            }
            return new XElement(CoreTags.HEADER,
                new XElement(CoreTags.PRICE_ID) { Value = _priceListID }
                );
        }

        /// <summary>
        /// Builds _retList from the final tree. The majorline becomes the root entry, and each
        /// selected item in document order becomes one or two entries linked to the tree items
        /// recorded for its path. The follow-up passes run even if the loop throws, and they may
        /// still replace the request and tree after the list is built.
        /// </summary>
        protected void FillRetList(ConfigTreeItem parent)
        {
            Dictionary<ConfigCoreItem, string> mapConfigItemToString = new Dictionary<ConfigCoreItem, string>();
            try
            {
                // Bound to the tree current at this moment, so later passes that swap the tree do
                // not change which elements become results.
                IEnumerable<XElement> hasSelectedDescendants = _currentTree.Descendants(CoreTags.ITEM).Where(elem1 => elem1.GetIsSelected());
                ICollection<ConfigCoreItem> results = Create(_currentTree.Element(CoreTags.SELECTION_RESPONSE).Element(CoreTags.MAJORLINE), true);
                ConfigCoreItem item = (results != null) && (results.Count > 0) ? (results.First()) : (null);
                if (item == null)
                {
                    return;
                }

                item.IsBundleRoot = IsBundle;
                _retList.AddLast(item);
                FillSyncAndServiceInfo(item, parent);
                AddToServiceNodeList(item, string.Empty);
                foreach (XElement curItem in hasSelectedDescendants)
                {
                    ICollection<ConfigCoreItem> items = Create(curItem, false);
                    if (items != null)
                    {
                        foreach (ConfigCoreItem cur in items)
                        {
                            if (cur != null)
                            {
                                UpdateHelperMapAndItem(mapConfigItemToString, cur, curItem);
                                string containerKey = string.Empty;
                                if (IsBundle)
                                {
                                    mapConfigItemToString.TryGetValue(cur, out containerKey);
                                }

                                Dictionary<string, Dictionary<bool, LinkedList<ConfigTreeItem>>> mapByConfigPath = null;
                                if (_mapConfigPathToSource.TryGetValue(containerKey, out mapByConfigPath) && mapByConfigPath != null)
                                {
                                    Dictionary<bool, LinkedList<ConfigTreeItem>> mapByIsIncluded = null;
                                    if (mapByConfigPath.TryGetValue(cur.ConfigPath, out mapByIsIncluded) && mapByIsIncluded != null)
                                    {
                                        LinkedList<ConfigTreeItem> sourceItems = null;
                                        if (mapByIsIncluded.TryGetValue(cur.IsIncluded, out sourceItems) && sourceItems != null)
                                        {
                                            foreach (ConfigTreeItem item1 in sourceItems)
                                            {
                                                FillSyncAndServiceInfo(cur, item1);
                                                if ((cur.ServiceItem != null) || (cur.SubscriptionItem != null))
                                                {
                                                    AddToServiceNodeList(cur, containerKey);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            _retList.AddLast(cur);
                        }
                    }
                }
            }
            catch
            {
            }

            UpdateContainerSequense(mapConfigItemToString);
            VerifySubscriptions();
            VerifyXAASStartDate();
            VerifyAdditinalInfo();

            if (IsBundle && (_retList.Count > 0))
            {
                ConfigCoreItem rootItem = _retList.First();
                foreach (ConfigCoreItem cur in _retList)
                {
                    // In a bundle, an item whose container sequence equals its own is a top-level
                    // member. For example, sequence 5 pointing to 5 is redirected to the root's
                    // sequence 1.
                    if (cur.ContainerSequencePerIndex == cur.SequencePerIndex && (cur != rootItem))
                    {
                        cur.ContainerSequencePerIndex = rootItem.SequencePerIndex;
                    }
                }
            }
        }

        private void AddToServiceNodeList(ConfigCoreItem cur, string containerPath)
        {
            AddServiceNodeListInternal(cur, containerPath);
            AddDateAlignedSubscriptionNodeListInternal(cur, containerPath);
        }

        /// <summary>
        /// Adds a node for the item's container and config path, or merges sync keys into the first
        /// service of an existing node so each location appears once.
        /// </summary>
        private void AddServiceNodeListInternal(ConfigCoreItem cur, string containerPath)
        {
            if (cur.ServiceItem == null)
            {
                return;
            }

            IEnumerable<ServiceItemNode> sameListWithALreadyAdded = serviceNodesList.Where(tmp => (tmp.ContainerPath == containerPath && tmp.ConfigPath == cur.ConfigPath));
            if (sameListWithALreadyAdded != null && sameListWithALreadyAdded.Count() > 0)
            {
                if (sameListWithALreadyAdded.First().ServiceList != null)
                {
                    ServiceItem existingItem = sameListWithALreadyAdded.First().ServiceList.FirstOrDefault();
                    if (existingItem != null)
                    {
                        existingItem.UpdateSyncKeys(cur.ServiceItem);
                    }
                }
                return;
            }

            ServiceItemNode newItem = new ServiceItemNode() { ConfigPath = cur.ConfigPath, ContainerPath = containerPath, ServiceList = new LinkedList<ServiceItem>() };
            newItem.ServiceList.AddLast(new ServiceItem(cur.ServiceItem));
            serviceNodesList.AddLast(newItem);
        }

        /// <summary>
        /// Same as the service-node step, but only for subscriptions that have a DateRange.
        /// </summary>
        private void AddDateAlignedSubscriptionNodeListInternal(ConfigCoreItem cur, string containerPath)
        {
            ServiceItem item = cur.SubscriptionItem;
            if (item == null || item.DateRange == null)
            {
                return;
            }

            IEnumerable<ServiceItemNode> sameListWithALreadyAdded = dateAlignedSubscriptionNodesList.Where(tmp => (tmp.ContainerPath == containerPath && tmp.ConfigPath == cur.ConfigPath));
            if (sameListWithALreadyAdded != null && sameListWithALreadyAdded.Count() > 0)
            {
                if (sameListWithALreadyAdded.First().ServiceList != null)
                {
                    ServiceItem existingItem = sameListWithALreadyAdded.First().ServiceList.FirstOrDefault();
                    if (existingItem != null)
                    {
                        existingItem.UpdateSyncKeys(item);
                    }
                }
                return;
            }

            ServiceItemNode newItem = new ServiceItemNode() { ConfigPath = cur.ConfigPath, ContainerPath = containerPath, ServiceList = new LinkedList<ServiceItem>() };
            newItem.ServiceList.AddLast(new ServiceItem(item));
            dateAlignedSubscriptionNodesList.AddLast(newItem);
        }

        /// <summary>
        /// Indexes result items by container path, then config path, then included flag. The first
        /// item is the root, and its container path is its own path. The others find their
        /// container through ContainerSequencePerIndex. In a bundle, members directly under the
        /// root are also stored under their own path, matching the key that
        /// SetSubsciptionsToGivenContainer reads from each nested block.
        /// </summary>
        protected void FillConfigPathMap(IEnumerable<ConfigCoreItem> items, Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItem>>> configPathMap)
        {
            Dictionary<decimal, ConfigCoreItem> indexToConfig = new Dictionary<decimal, ConfigCoreItem>();
            foreach (ConfigCoreItem item in items)
            {
                indexToConfig.Add(item.SequencePerIndex, item);
            }

            bool bIsFirts = true;
            decimal firstSequense = -1;

            foreach (ConfigCoreItem item in items)
            {
                string containerPath = string.Empty;
                if (bIsFirts)
                {
                    bIsFirts = false;
                    containerPath = item.ConfigPath;
                    firstSequense = item.SequencePerIndex;
                }
                else
                {
                    ConfigCoreItem container = null;
                    if (indexToConfig.TryGetValue(item.ContainerSequencePerIndex, out container))
                    {
                        containerPath = container.ConfigPath;
                    }
                }

                FillMapSingle(configPathMap, item, containerPath);

                if (IsBundle)
                {
                    if (item.ContainerSequencePerIndex == firstSequense)
                    {
                        FillMapSingle(configPathMap, item, item.ConfigPath);
                    }
                }
            }
        }

        /// <summary>
        /// One item is kept per container, path and flag. A later item overwrites an earlier one
        /// with the same keys, and a null path is stored under the empty string.
        /// </summary>
        private static void FillMapSingle(Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItem>>> configPathMap, ConfigCoreItem item, string containerPath)
        {
            Dictionary<string, Dictionary<bool, ConfigCoreItem>> mapByConfigPath = null;
            if (!configPathMap.TryGetValue(containerPath, out mapByConfigPath))
            {
                mapByConfigPath = new Dictionary<string, Dictionary<bool, ConfigCoreItem>>();
                configPathMap[containerPath] = mapByConfigPath;
            }


            Dictionary<bool, ConfigCoreItem> mapByIsIncluded = null;
            if (!mapByConfigPath.TryGetValue(item.ConfigPath != null ? (item.ConfigPath) : (string.Empty), out mapByIsIncluded))
            {
                mapByIsIncluded = new Dictionary<bool, ConfigCoreItem>();
                mapByConfigPath[item.ConfigPath != null ? (item.ConfigPath) : (string.Empty)] = mapByIsIncluded;
            }

            mapByIsIncluded[item.IsIncluded] = item;
        }

        /// <summary>
        /// Makes every requested start date match the date the service echoes back. The select in
        /// the same selections block locates the reply element: the matching item in a bundle, the
        /// majorline otherwise. A differing, non-empty reply date is copied into the request, and
        /// if any date changed the request is sent again and committed when the reply parses.
        /// </summary>
        private void VerifyXAASStartDate()
        {
            XDocument reqDoc = new XDocument(_selection);
            XElement[] allXaasContainers = reqDoc.Descendants(CoreTags.HEADER).Select(cur => cur.Element("xaasterms")).Where(cur => cur != null).ToArray();
            bool bTotalErr = false;
                XNamespace stUrn = "urn:q1fy16";
            foreach (XElement xaas in allXaasContainers)
            {
                XElement startDateElem = xaas.Element("startdate");
                string starteDateRequest = startDateElem?.Attribute("requested")?.Value;
                string path = xaas.Parent?.Parent?.Elements(CoreTags.SELECT)?.FirstOrDefault()?.GetPath();

                if (!string.IsNullOrEmpty(path))
                {
                    XElement elem = IsBundle ? _currentTree.Descendants(CoreTags.ITEM).FirstOrDefault(cur => cur.GetPath() == path) : _currentTree.Descendants(CoreTags.MAJORLINE).FirstOrDefault();
                    if (elem != null)
                    {
                        XElement xaasOnResponse = elem.Element(stUrn + "xaasterms");
                        if (xaasOnResponse != null)
                        {
                            string starteDateResponse = xaasOnResponse.Element("startdate")?.Attribute("requested").Value;
                            if (starteDateRequest != starteDateResponse && !string.IsNullOrEmpty(starteDateResponse))
                            {
                                bTotalErr = true;
                                if (startDateElem == null)
                                {
                                    startDateElem = new XElement("startdate");
                                    xaas.Add(startDateElem);
                                }
                                startDateElem.SetAttributeValue("requested", starteDateResponse);
                            }
                        }
                    }
                }
            }

            if (bTotalErr)
            {
                string request = reqDoc.ToUTF8String();
                string output = string.Empty;
                GetResponse(SelectURL, request, out output);
                if (string.IsNullOrEmpty(output))
                {
                    return;
                }
                try
                {
                    XDocument resultDoc = XDocument.Parse(output);
                    _selection = reqDoc;
                    _currentTree = resultDoc;
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Writes each result item's subscription into its select, then always sends the request
        /// again and commits it when the reply parses. A bundle is handled one nested selections
        /// block at a time, and a plain product as the whole document.
        /// </summary>
        private void VerifySubscriptions()
        {
            Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItem>>> configPathMap = new Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItem>>>();
            FillConfigPathMap(_retList, configPathMap);
            XDocument reqDoc = new XDocument(_selection);
            if (IsBundle)
            {
                foreach (XElement selectionsElem in reqDoc.Descendants("selections"))
                {
                    SetSubsciptionsToGivenContainer(configPathMap, selectionsElem);
                }
            }
            else
            {
                SetSubsciptionsToGivenContainer(configPathMap, reqDoc);
            }

            string request = reqDoc.ToUTF8String();
            string output = string.Empty;
            GetResponse(SelectURL, request, out output);
            if (string.IsNullOrEmpty(output))
            {
                return;
            }
            try
            {
                XDocument resultDoc = XDocument.Parse(output);
                _selection = reqDoc;
                _currentTree = resultDoc;
            }
            catch
            {
            }
        }

        /// <summary>
        /// For remote sessions, majorline and item elements whose additional info is "DEVICE BASED"
        /// or "SW BASED" trigger a flexTermsPayments element set to "Y" in the header of the block
        /// that holds their select. The request is sent again whenever any such element exists,
        /// even if no select was found for it.
        /// </summary>
        private void VerifyAdditinalInfo()
        {
            if (_communicator.IsLocal())
            {
                return;
            }

            if (_currentTree == null || _selection == null)
            {
                return;
            }

            var query1 = from owner in _currentTree.Descendants()
                         where owner.Name == CoreTags.MAJORLINE || owner.Name == CoreTags.ITEM
                         let typestr = owner.GetNamedValue(CoreTags.ADDITIONALITEMINFO)
                         where typestr == "DEVICE BASED" || typestr == "SW BASED"
                         select new { element = owner };

            bool bNeedForUpdate = false;

            XDocument _selectionInternal = new XDocument(_selection);
            foreach (var item in query1)
            {
                bNeedForUpdate = true;
                XElement curSelElement = _selectionInternal.Descendants(CoreTags.SELECT).Where(cur => cur.GetPath() == item.element.GetPath()).FirstOrDefault();
                if (curSelElement != null)
                {
                    XElement headerElem = curSelElement.Parent?.Element(CoreTags.HEADER);
                    if (headerElem != null)
                    {
                        XElement flexChild = headerElem.Elements("element")?.Where(cur => cur.Attribute("name")?.Value == "flexTermsPayments")?.FirstOrDefault();
                        if (flexChild == null)
                        {
                            flexChild = new XElement("element", new XAttribute("name", "flexTermsPayments"));
                            headerElem.Add(flexChild);
                        }
                        flexChild.Value = "Y";
                    }
                }
            }

            if (!bNeedForUpdate)
            {
                return;
            }

            string strNewRequest = _selectionInternal.ToUTF8String();
            string strNewResponse = string.Empty;
            GetResponse(SelectURL, strNewRequest, out strNewResponse);
            if (string.IsNullOrEmpty(strNewResponse))
            {
                return;
            }
            try
            {
                XDocument newResDoc = XDocument.Parse(strNewResponse);
                _selection = _selectionInternal;
                _currentTree = newResDoc;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the path of the block's first select as the container key into configPathMap. For
        /// each select it reads the included flag from the SYSTEM selection type and appends the
        /// subscription of the matching result item. Missing entries are skipped, and errors are
        /// swallowed.
        /// </summary>
        private static void SetSubsciptionsToGivenContainer(Dictionary<string, Dictionary<string, Dictionary<bool, ConfigCoreItem>>> configPathMap, XContainer container)
        {
            try
            {
                IEnumerable<XElement> toAppend = (container is XDocument ? container.Elements().First().Elements("select").Select(elem => elem) : container.Elements(CoreTags.SELECT));
                if (toAppend == null || toAppend.Count() == 0)
                {
                    return;
                }

                string key = toAppend.First().GetPath();


                Dictionary<string, Dictionary<bool, ConfigCoreItem>> mapByConfigPath = null;
                if (configPathMap.TryGetValue(key, out mapByConfigPath) && mapByConfigPath != null)
                {
                    foreach (XElement elem in toAppend)
                    {
                        string path = elem.GetPath();
                        ConfigCoreItem item1 = null;
                        Dictionary<bool, ConfigCoreItem> mapByIsIncluded = null;
                        bool bIsIncluded = (elem.GetNamedValue("selectiontype") == "SYSTEM" ? true : false);

                        if (mapByConfigPath.TryGetValue(path, out mapByIsIncluded) && mapByIsIncluded != null && mapByIsIncluded.TryGetValue(bIsIncluded, out item1) && item1 != null && item1.SubscriptionItem != null)
                        {
                            AddSubscriptionToXMLNode(elem, item1.SubscriptionItem);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends a subscription element holding the service level code and the total duration in
        /// months, for example 36 written as "36".
        /// </summary>
        protected static void AddSubscriptionToXMLNode(XElement item, ServiceItem serviceItem)
        {
            if (serviceItem != null)
            {
                item.Add(
                       new XElement("subscription",
                        new XElement("servicelevelname") { Value = serviceItem.ServiceLevelCode },
                      new XElement("duration") { Value = string.Format("{0}", serviceItem.TotalDurationMonth()) }
                    )
                    );
            }
        }

        /// <summary>
        /// Records each result item's container path for UpdateContainerSequense. In non-bundles
        /// the path is always empty, which resolves to the root. In bundles, container items map to
        /// their own path. For containers, the product type comes from the item type embedded in
        /// the reply. When no type is embedded, a search call fills it in.
        /// </summary>
        protected void UpdateHelperMapAndItem(Dictionary<Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem, string> mapConfigItemToString, Solbetia.CiscoCORE.Translator.Contracts.ConfigCoreItem cur, XElement item)
        {
            bool bIsContainer = false;

            string strAbsoluteParentPath = item.GetContainerPath(IsBundle, ref bIsContainer);
            if (IsBundle)
            {
                if (bIsContainer)
                {
                    strAbsoluteParentPath = item.GetPath();
                }
            }
            else
            {
                strAbsoluteParentPath = string.Empty;
            }

            mapConfigItemToString[cur] = strAbsoluteParentPath;

            if (bIsContainer)
            {
                Solbetia.CiscoCORE.Translator.Contracts.ProductType realProductType = Solbetia.CiscoCORE.Translator.Contracts.ProductType.Server;
                decimal totalPrice = (decimal)0.0;

                XNamespace stUrn = "urn:q3fy14";
                string strItemType = item?.Element("set")?.Element(stUrn + "attributes")?.Element(stUrn + "itemtype")?.Value;
                if (string.IsNullOrEmpty(strItemType))
                {
                    strItemType = string.Empty;
                    bool bIsXAAS = false;
                    string initPath = null;
                    bool bDummyEmptyResponse = false;
                    GetProductModel(cur.PartNumber, Convert.ToInt32(_priceListID), ref realProductType, ref totalPrice, ref strItemType, ref bIsXAAS, ref initPath, ref bDummyEmptyResponse);
                }
                else
                {
                    string productModel = item.GetNamedValue(CoreTags.PRODUCT_MODEL);
                    bool notConfigurable = (item.GetNamedValue(CoreTags.CONFIGURABLE) == CoreValues.FALSE);
                    // Spare parts, and items that have no model and are marked not configurable,
                    // become NoProduct, while other embedded types stay Server.
                    if (strItemType == CoreValues.SPARE || (string.IsNullOrEmpty(productModel) && notConfigurable))
                    {
                        realProductType = Solbetia.CiscoCORE.Translator.Contracts.ProductType.NoProduct;
                    }
                }

                cur.ProductType = realProductType;
                cur.COREProductType = strItemType;
            }
        }
    }
}
