/*
 * Edits a product configuration by changing a request XML document, sending it to the
 * configuration service and adopting the reply. Each public operation parses a fresh copy of
 * currentRequest and adds, changes or removes SELECT, SUBSCRIPTION, REDUNDANCY or xaasterms
 * elements in that copy. It then posts the copy to SelectURL through GetResponse and parses the
 * reply. Most operations check the reply with Verify, VerifyQtyAndRedundency or an attribute
 * comparison before calling SetNewRequestAndResponse, so a step that fails leaves currentRequest
 * and currentResponse as they were, and LogBackstate records that unchanged pair. UpdateQty sends
 * quantity changes to AddNew, DecrementBy, UpdateQtyForExitingNode or Drop, and the clone methods
 * reuse AddNewSingle to create an instance before copying its child selections.
 */
namespace Solbetia.Foundation.CCWConfigurator
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using Solbetia.Foundation.CCWConfigurator.Extensions;

    /// <summary>
    /// Derives from CCWXMLParser and uses its currentRequest, currentResponse, communicator,
    /// SelectURL and helper methods; the fields below add the subscription and service-country
    /// settings these edits need.
    /// </summary>
    public class CCWXMLActionParser : CCWXMLParser
    {
        /// <summary>
        /// Days part of a subscription duration, passed to VerifySelectedSubscription after an add;
        /// when it is not 0 the failure message reports months and days, otherwise months only.
        /// </summary>
        internal int DaysSupported = 0;
        /// <summary>
        /// When true, UpdateSubscription refuses to add a subscription whose requested qty is below
        /// the flex maximum, instead of falling back to the candidate's own DURATION value.
        /// </summary>
        internal bool EndDaysSetMode = false;
        /// <summary>
        /// Country written as the name of the servicetocountry element that UpdateXAASParams puts
        /// first in xaasterms for candidates not under an OPTION.
        /// </summary>
        private string installCountry;

        /// <summary>
        /// All arguments except installCountry go to the base parser unchanged.
        /// </summary>
        public CCWXMLActionParser(IBeldeTia communicator, string reqXML, string respXML, string intermidResp, string fixedItemsInfo, string installCountry)
            : base(communicator, reqXML, respXML, intermidResp, fixedItemsInfo)
        {
            this.installCountry = installCountry;
        }

        /// <summary>
        /// Under a multiple class each unit becomes its own instance: qty 3 leads to three
        /// AddNewSingle calls of quantity 1, stopping at the first failure. The result is true once
        /// at least one call succeeded, so a failure on the second call still returns true with one
        /// instance added. Elsewhere a single select carries the whole qty. The new path reported
        /// by AddNewSingle is overwritten on each pass and not returned.
        /// </summary>
        public bool AddNew(int qty, XElement candidate, ref string err)
        {
            bool bRet = false;
            string path = null;
            if (IsUnderMultipleClass(candidate))
            {
                for (int i = 0; i < qty; ++i)
                {
                    if (!this.AddNewSingle(true, 1, candidate, ref err, ref path))
                    {
                        break;
                    }

                    bRet = true;
                }
            }
            else
            {
                bRet = this.AddNewSingle(true, qty, candidate, ref err, ref path);
            }

            return bRet;
        }

        /// <summary>
        /// Reads the integer between prefix and the last occurrence of suffix. It returns -2 when
        /// path is null, does not start with prefix, prefix is empty, nothing lies between them, or
        /// the text is not a number (Convert throws, and the exception is traced and swallowed).
        /// Example: path a:b:3:c:, prefix a:b:, suffix :c: gives lastIndexOfSuffix 5, which is
        /// greater than 4, so Substring(4, 1) yields 3.
        /// </summary>
        private static int GetIndex(string path, string prefix, string suffix)
        {
            int nRet = -2;
            int lastIndexOfSuffix = path != null ? path.LastIndexOf(suffix) : -1;
            if (path != null
                && path.IndexOf(prefix) == 0
                && lastIndexOfSuffix > prefix.Length
                && prefix.Length > 0)
            {
                try
                {
                    nRet = Convert.ToInt32(path.Substring(prefix.Length, lastIndexOfSuffix - prefix.Length));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }

            return nRet;
        }

        /// <summary>
        /// Turns the :-1: placeholder in path into the next instance number found in
        /// currentResponse. prefix keeps the text up to the colon before -1, and suffix starts at
        /// the colon after it; every ITEM whose path has that shape contributes its number.
        /// Example: x:-1:y splits into x: and :y; items x:0:y and x:2:y give 3, so the result is
        /// x:3:y, and with no match it is x:0:y. A path without the placeholder, or with it at
        /// position 0, comes back unchanged.
        /// </summary>
        private string GenerateBundleCandidatePath(string path)
        {
            string resultPath = path;
            int lastIndexOfSuffix = path.LastIndexOf(":-1:");
            if (lastIndexOfSuffix > 0)
            {
                string prefix = path.Substring(0, lastIndexOfSuffix + 1);
                string suffix = path.Substring(lastIndexOfSuffix + ":-1:".Length - 1);

                var ids = currentResponse.Descendants(CCWXML.CoreTags.ITEM).Where(elem => GetIndex(elem.GetPath(), prefix, suffix) > -1).Select(elem => GetIndex(elem.GetPath(), prefix, suffix));

                if (ids != null)
                {
                    // The set drops duplicate numbers and keeps them ordered, so Last() is the
                    // highest one in use.
                    SortedSet<int> sorted = new SortedSet<int>();
                    foreach (int id in ids)
                    {
                        if (!sorted.Contains(id))
                        {
                            sorted.Add(id);
                        }
                    }

                    // Numbering continues after the highest index; gaps left by removed instances
                    // are not reused.
                    int nextId = sorted.Count > 0 ? sorted.Last() + 1 : 0;

                    resultPath = prefix + nextId.ToString() + suffix;
                }
            }

            return resultPath;
        }

        /// <summary>
        /// Adds one selection for candidate and reports its final path in newAddConfigPath, which
        /// stays null unless the whole sequence succeeds. With bConsiderFactor a non-subscription
        /// qty is multiplied by the candidate factor (qty 2 with factor 3 gives 6); subscription
        /// SKUs go to UpdateSubscription with qty as the duration. Otherwise a USER select is added
        /// to a copy of the request and posted. For a path holding :-1:, the reply is searched for
        /// the instance the core created, and the select is repointed at it and posted again.
        /// Verify checks the result before it is committed.
        /// </summary>
        public bool AddNewSingle(bool bConsiderFactor,int qty, XElement candidate, ref string err, ref string newAddConfigPath)
        {
            newAddConfigPath = null;

            if (candidate == null)
            {
                return false;
            }

            if (bConsiderFactor && !IsCandidateSubsc(candidate))
            {
                qty = qty * candidate.GetFactor(false);
            }

            bool bRet = false;
            try
            {
                if (IsCandidateSubsc(candidate))
                {
                    return UpdateSubscription(candidate, qty, true, ref err);
                }

                {
                    // Round-tripping through text gives an independent copy, so edits here never
                    // touch currentRequest until SetNewRequestAndResponse adopts the copy.
                    XDocument newRequest = XDocument.Parse(currentRequest.ToString());

                    if (newRequest != null)
                    {
                        string compoundPath = candidate.GetCompoundPath();
                        XElement root = GetSelectionRoot(newRequest, compoundPath);
                        string path = candidate.GetPath();

                        if (root == null)
                        {
                            return false;
                        }

                        string selectprodmodel = candidate.Element(CCWXML.CoreTags.PRODUCT_MODEL) != null ? candidate.Element(CCWXML.CoreTags.PRODUCT_MODEL).Value : string.Empty;
                        bool bAddHeader = false;
                        // A # after the first character marks a path that needs its own SELECTIONS
                        // block. That block gets a HEADER holding the product model and the price
                        // id copied from the selection root's header, and the select is then
                        // placed inside the new block.
                        if (path.LastIndexOf("#") > 0)
                        {
                            XElement headerAdd = new XElement(CCWXML.CoreTags.HEADER);
                            if (!string.IsNullOrEmpty(selectprodmodel))
                            {
                                headerAdd.Add(new XElement(CCWXML.CoreTags.PRODUCT_MODEL) { Value = selectprodmodel });
                            }
                            // The selection root must already have HEADER and PRICE_ID children;
                            // if either is missing, the dereference throws and the outer catch
                            // puts the exception text into err.
                            headerAdd.Add(new XElement(CCWXML.CoreTags.PRICE_ID, root.Element(CCWXML.CoreTags.HEADER).Element(CCWXML.CoreTags.PRICE_ID).Value));
                            var selectionProps = new XElement(CCWXML.CoreTags.SELECTIONS, headerAdd);
                            UpdateXAASParams(candidate, headerAdd);
                            root.Add(selectionProps);
                            root = selectionProps;
                            bAddHeader = true;
                        }

                        XElement select = new XElement(CCWXML.CoreTags.SELECT,
                            new XElement(CCWXML.CoreTags.PATH) { Value = path },
                            new XElement(CCWXML.CoreTags.QUANTITY) { Value = qty.ToString() },
                            new XElement(CCWXML.CoreTags.SELECTION_TYPE) { Value = CCWXML.CoreValues.USER });

                        // xaasterms parameters are written once: on the new header when one was
                        // created, otherwise on the select itself.
                        if (!bAddHeader)
                        {
                            UpdateXAASParams(candidate, select);
                        }

                        root.Add(select);

                        string response = string.Empty;
                        // A null or empty reply counts as a failed core call; the request copy is
                        // discarded and the current state stays as it was.
                        this.GetResponse(SelectURL, newRequest.ToString(), out response);

                        if (string.IsNullOrEmpty(response))
                        {
                            err = "Internal error: Call to CORE has failed";
                            LogBackstate();
                            return false;
                        }

                        XDocument newResponse = XDocument.Parse(response);

                        // A path containing :-1: names a new, not yet numbered instance, so the
                        // core reply must be inspected to learn which concrete path it assigned.
                        if (path.IndexOf(":-1:") > 0)
                        {
                            IEnumerable<XElement> list = GetRelatedItems(currentResponse.Root, path, compoundPath).Select(elem => elem);
                            IEnumerable<XElement> listNew = GetRelatedItems(newResponse.Root, path, compoundPath).Select(elem => elem);

                            // Paths of related items before the call; if two items share a path,
                            // the first one is kept.
                            Dictionary<string, XElement> dictExisitng = new Dictionary<string, XElement>();
                            string newMappedPath = string.Empty;

                            foreach (XElement elem in list)
                            {
                                string elemPath = elem.GetPath();
                                if (!dictExisitng.ContainsKey(elemPath))
                                {
                                    dictExisitng.Add(elemPath, elem);
                                }
                            }

                            bool bFound = false;
                            // The first related item in the new reply that did not exist before,
                            // or whose user qty grew, is taken as the new instance; for example,
                            // an existing path whose user qty went from 1 to 2 is matched.
                            foreach (XElement elem in listNew)
                            {
                                string elemPath = elem.GetPath();

                                XElement existingNode = null;
                                if (!dictExisitng.TryGetValue(elemPath, out existingNode) || existingNode == null)
                                {
                                    bFound = true;
                                }
                                else if (elem.GetUserQty() > existingNode.GetUserQty())
                                {
                                    bFound = true;
                                }

                                if (bFound)
                                {
                                    path = elemPath;

                                    // If the matched item's PATH carries a mapping attribute, that
                                    // mapping is carried into the select so the second request
                                    // refers to the same mapped instance.
                                    XAttribute newMapped = elem.Element(CCWXML.CoreTags.PATH) != null ? elem.Element(CCWXML.CoreTags.PATH).Attribute(CCWXML.CoreAttributes.MAPPING) : null;
                                    if (newMapped == null)
                                    {
                                        break;
                                    }

                                    newMappedPath = newMapped.Value;

                                    break;
                                }
                            }

                            // No new or increased item means the core did not create the instance,
                            // so errors derived from the request and reply are recorded before
                            // failing.
                            if (!bFound)
                            {
                                GenerateErrors(newRequest, newResponse);
                                err = "Internal error: Call succeded but CORE response doesn't include new instanse";
                                LogBackstate();
                                return false;
                            }

                            // update the path
                            select.Element(CCWXML.CoreTags.PATH).Value = path;
                            // An existing mapping attribute on the select is overwritten;
                            // otherwise one is added.
                            if (!string.IsNullOrEmpty(newMappedPath))
                            {
                                if (select.Element(CCWXML.CoreTags.PATH).Attribute(CCWXML.CoreAttributes.MAPPING) != null)
                                {
                                    select.Element(CCWXML.CoreTags.PATH).Attribute(CCWXML.CoreAttributes.MAPPING).Value = newMappedPath;
                                }
                                else
                                {
                                    select.Element(CCWXML.CoreTags.PATH).Add(new XAttribute(CCWXML.CoreAttributes.MAPPING, newMappedPath));
                                }
                            }

                            // The request is posted again with the concrete path, and this reply
                            // replaces the one for the placeholder request.
                            response = string.Empty;
                            this.GetResponse(SelectURL, newRequest.ToString(), out response);

                            if (string.IsNullOrEmpty(response))
                            {
                                LogBackstate();
                                err = "Internal error: Call to CORE has failed";
                                return false;
                            }

                            newResponse = XDocument.Parse(response);
                        }

                    // Verification uses the concrete path and the factor-adjusted qty, so it
                    // checks exactly what the final request asked for.
                    if (!Verify(newRequest, newResponse, path, compoundPath, qty, ref err))
                    {
                        LogBackstate();
                        return false;
                    }

                    // Set only after verification; CloneTreeItemSingle relies on this path to
                    // locate the newly created instance.
                    newAddConfigPath = path;

                    this.SetNewRequestAndResponse(newRequest, newResponse);
                    return true;
                }
                }
            }
            catch (Exception e)
            {
                // Any exception, including a parse failure on a malformed reply, ends here with
                // bRet still false.
                err = e.ToString();
            }

            return bRet;
        }

        /// <summary>
        /// Copies the candidate's namespaced xaasterms into a plain xaasterms element on header,
        /// turning defaults into selected values: prepay takes its selected attribute, while
        /// initial, renewal and billingModel take their default attribute. Candidates under an
        /// OPTION get neither startdate nor servicetocountry. Other candidates get the requested
        /// start date when present and a servicetocountry carrying installCountry placed first.
        /// When the candidate has no namespaced xaasterms, nothing is added. XAttribute does not
        /// accept a null value, so a missing source attribute makes its constructor throw.
        /// </summary>
        private void UpdateXAASParams(XElement candidate, XElement header)
        {
            const string XAAS_TERMS_NAMESPACE = "urn:q1fy16";
            XNamespace XAAS_TERMS_NS = XAAS_TERMS_NAMESPACE;
            XElement xAASParams = candidate.Element(XAAS_TERMS_NS + "xaasterms");
            if (xAASParams != null)
            {
                const string XAAS_TERMS_NAMESPACE_EXT = "urn:q4fy15";
                XNamespace XAAS_TERMS_NS_EXT = XAAS_TERMS_NAMESPACE_EXT;

                XElement xaasTerms = xAASParams.Element("terms");

                string prepay = xaasTerms?.Element("prepay")?.Attribute("selected")?.Value;

                string initial = xaasTerms?.Element("initial")?.Attribute("default")?.Value;
                string renewal = xaasTerms?.Element("renewal")?.Attribute("default")?.Value;

                string billingModel = xaasTerms?.Element(XAAS_TERMS_NS_EXT + "billingModel")?.Attribute("default")?.Value;

                // startdate is read only for candidates whose parent is not an OPTION; a null here
                // selects the branch that writes terms alone.
                string startDate = candidate?.Parent?.Name == CCWXML.CoreTags.OPTION ? null : xAASParams.Element("startdate")?.Attribute("requested")?.Value;

                if (startDate == null)
                {
                    header.Add(new XElement("xaasterms", new XElement("terms", new XElement("prepay", new XAttribute("selected", prepay)), new XElement("initial", new XAttribute("selected", initial)), new XElement("renewal", new XAttribute("selected", renewal)), new XElement(XAAS_TERMS_NS_EXT + "billingModel", new XAttribute("selected", billingModel)))));
                }
                else
                {
                    header.Add(new XElement("xaasterms", new XElement("terms", new XElement("prepay", new XAttribute("selected", prepay)), new XElement("initial", new XAttribute("selected", initial)), new XElement("renewal", new XAttribute("selected", renewal)), new XElement(XAAS_TERMS_NS_EXT + "billingModel", new XAttribute("selected", billingModel))), new XElement("startdate", new XAttribute("requested", startDate))));
                }

                if (candidate?.Parent?.Name != CCWXML.CoreTags.OPTION)
                {
                    // AddFirst puts servicetocountry before terms and any startdate inside the new
                    // xaasterms.
                    header.Element("xaasterms").AddFirst(new XElement("servicetocountry", new XAttribute("name", this.installCountry)));
                }
            }
        }

        /// <summary>
        /// Adds or removes a SUBSCRIPTION for a subscription SKU. It walks up from the candidate,
        /// taking the SERVICELEVELNAME of each SERVICE ancestor it passes (a farther SERVICE
        /// overwrites a nearer one), and acts at the first MAJORLINE or ITEM ancestor; if there is
        /// none, it returns false. That ancestor needs a SELECT in the request, created from its
        /// system qty or, when defaulted, its user qty. The SUBSCRIPTION is matched by service
        /// level under that select. Adding posts the request, finds the SKU and checks the duration
        /// in the reply; removing posts and commits without further checks.
        /// </summary>
        private bool UpdateSubscription(XElement candidate, int qty, bool addNew, ref string err)
        {
            XElement parent = candidate.Parent;
            if (parent == null)
            {
                return false;
            }

            string serviceLevel = string.Empty;
            string sku = candidate.GetName();

            while (parent != null)
            {
                if (parent.Name == CCWXML.CoreTags.SERVICE)
                {
                    serviceLevel = parent.GetNamedValue(CCWXML.CoreTags.SERVICELEVELNAME);
                }

                // Every branch inside returns, so only the nearest MAJORLINE or ITEM ancestor is
                // ever used.
                if (parent.Name == CCWXML.CoreTags.MAJORLINE || parent.Name == CCWXML.CoreTags.ITEM)
                {
                    XDocument newRequest = XDocument.Parse(currentRequest.ToString());

                    if (newRequest == null)
                    {
                        return false;
                    }

                    string compoundPath = candidate.GetCompoundPath();
                    XElement root = Solbetia.Foundation.CCWConfigurator.CCWXMLParser.GetSelectionRoot(newRequest, compoundPath);
                    XElement selectRoot = root;

                    // Only a direct SELECT child of the selection root with the ancestor's path
                    // counts.
                    IEnumerable<XElement> selects = root.Elements(CCWXML.CoreTags.SELECT).Where(elem => elem.GetPath() == parent.GetPath());
                    root = selects != null && selects.Count() > 0 ? selects.First() : null;
                    if (root == null)
                    {
                        // An ancestor without its own select gets one so the subscription has a
                        // place to live: a SYSTEM select with the system qty, or a USER select
                        // with the user qty for a defaulted selection. An unselected ancestor
                        // fails.
                        if (parent.GetIsSelected() && parent.GetSystemQty() > 0)
                        {
                            root = new XElement(CCWXML.CoreTags.SELECT,
                                new XElement(CCWXML.CoreTags.PATH) { Value = parent.GetPath() },
                                new XElement(CCWXML.CoreTags.QUANTITY) { Value = parent.GetSystemQty().ToString() },
                                new XElement(CCWXML.CoreTags.SELECTION_TYPE) { Value = CCWXML.CoreValues.SYSTEM });

                            selectRoot.Add(root);
                        }
                        else if (parent.GetIsSelected() && parent.IsDefaulted() && parent.GetUserQty() > 0)
                        {
                            root = new XElement(CCWXML.CoreTags.SELECT,
                                new XElement(CCWXML.CoreTags.PATH) { Value = parent.GetPath() },
                                new XElement(CCWXML.CoreTags.QUANTITY) { Value = parent.GetUserQty().ToString() },
                                new XElement(CCWXML.CoreTags.SELECTION_TYPE) { Value = CCWXML.CoreValues.USER });

                            selectRoot.Add(root);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    string parentPath = parent.GetPath();

                    IEnumerable<XElement> subscriptions = root.Elements(CCWXML.CoreTags.SUBSCRIPTION).Where(elem => elem.GetNamedValue(CCWXML.CoreTags.SERVICELEVELNAME) == serviceLevel);

                    XElement durationElem = candidate.Element(CCWXML.CoreTags.DURATION);
                    // The candidate must carry a DURATION; without it nothing is posted.
                    if (durationElem == null)
                    {
                        return false;
                    }

                    // Starts as qty so that an unparseable duration below still leaves a number to
                    // verify against.
                    int durRequested = qty;

                    XElement subscription = subscriptions != null && subscriptions.Count() > 0 ? subscriptions.First() : null;
                    if (addNew)
                    {
                        int flexMaxDuration = 12;
                        int minDuration = 0;

                        // GetFlexMinMaxForSubscription assigns both out arguments, so the initial
                        // 12 and 0 never reach the comparison below.
                        candidate.GetFlexMinMaxForSubscription(out flexMaxDuration, out minDuration);

                        string duration = durationElem.Value;

                        // A qty at or above the flex maximum is used as the duration itself; below
                        // it, the candidate's DURATION value is kept. Example: with a maximum of
                        // 12, qty 24 writes 24, while qty 6 writes whatever DURATION holds, unless
                        // EndDaysSetMode rejects it.
                        if (qty >= flexMaxDuration)
                        {
                            duration = qty.ToString();
                        }
                        else
                        {
                            if (EndDaysSetMode)
                            {return false;}
                        }

                        // A non-numeric duration leaves durRequested equal to qty.
                        try { durRequested = Convert.ToInt32(duration); } catch { }

                        // A subscription for this service level is reused by rewriting its
                        // DURATION; otherwise a new one is appended to the select.
                        if (subscription == null)
                        {
                            subscription = new XElement(CCWXML.CoreTags.SUBSCRIPTION,
                                new XElement(CCWXML.CoreTags.SERVICELEVELNAME) { Value = serviceLevel },
                                new XElement(CCWXML.CoreTags.DURATION) { Value = duration });

                            root.Add(subscription);
                        }
                        else
                        {
                            var dur = subscription.Element(CCWXML.CoreTags.DURATION);
                            if (dur != null)
                            {
                                dur.Value = duration;
                            }
                        }

                        string response = string.Empty;
                        this.GetResponse(SelectURL, newRequest.ToString(), out response);
                        if (string.IsNullOrEmpty(response))
                        {
                            err = "Internal error: Call to CORE has failed";
                            return false;
                        }

                        XDocument newResponse = XDocument.Parse(response);
                        XElement candidateRes = Solbetia.Foundation.CCWConfigurator.CCWXMLParser.GetElementByPath(newResponse, parentPath, compoundPath);
                        // The reply must contain the SKU under the parent item, which is found by
                        // the parent path and compound path.
                        XElement sku1 = candidateRes.TakeSubscriptionBySKU(sku);
                        if (sku1 == null)
                        {
                            return false;
                        }

                        // The failure message quotes qty and DaysSupported: qty 6 with
                        // DaysSupported 15 reads 6 month 15 days duration is not supported.
                        if (!candidateRes.VerifySelectedSubscription(durRequested, this.DaysSupported))
                        {
                            this.AddError(this.DaysSupported != 0 ?
                                string.Format("{0} month {1} days duration is not supported.", qty, DaysSupported) :
                                string.Format("{0} month duration is not supported.", qty));
                            return false;
                        }
                        SetNewRequestAndResponse(newRequest, newResponse);

                        return true;
                    }
                    else
                    {
                        // Removing needs an existing subscription for the service level; without
                        // one, nothing is posted.
                        if (subscription == null)
                        {
                            return false;
                        }

                        subscription.Remove();

                        string response = string.Empty;
                        this.GetResponse(SelectURL, newRequest.ToString(), out response);
                        if (string.IsNullOrEmpty(response))
                        {
                            err = "Internal error: Call to CORE has failed";
                            return false;
                        }

                        XDocument newResponse = XDocument.Parse(response);
                        SetNewRequestAndResponse(newRequest, newResponse);
                        return true;
                    }
                }

                parent = parent.Parent;
            }
            return false;
        }

        /// <summary>
        /// Sets the redundancy flag on the candidate's select when isRedundent is true and clears
        /// it otherwise. It then posts the request and accepts the reply only if
        /// VerifyQtyAndRedundency agrees with it. A candidate without a path fails before any copy
        /// is made.
        /// </summary>
        public bool UpdateRedundency(XElement candidate, bool isRedundent, ref string err)
        {
            bool bDelete = !isRedundent;
            string updatePath = candidate.GetPath();

            if (updatePath == null)
            {
                return false;
            }

            XDocument newRequest = XDocument.Parse(currentRequest.ToString());

            if (newRequest == null)
            {
                return false;
            }

            if (bDelete)
            {
                RemoveRedundency(candidate, updatePath, newRequest);
            }
            else
            {
                AddRedundency(candidate, newRequest);
            }

            string response = string.Empty;
            this.GetResponse(SelectURL, newRequest.ToString(), out response);

            if (string.IsNullOrEmpty(response))
            {
                err = "Internal error: Call to CORE has failed";
                LogBackstate();
                return false;
            }

            XDocument newResponse = XDocument.Parse(response);
            if (!VerifyQtyAndRedundency(newRequest, newResponse))
            {
                GenerateErrors(newRequest, newResponse);
                LogBackstate();
                return false;
            }

            SetNewRequestAndResponse(newRequest, newResponse);
            return true;
        }

        /// <summary>
        /// Flags the first request select that GetRelatedItemsForSelect matches for the candidate.
        /// With no match, a candidate without system qty may be swapped for the single related item
        /// under it that has system qty but no user qty. A candidate with system qty then gets a
        /// new SYSTEM select carrying that qty and the flag, added under its relevant root. When
        /// none of these cases apply, the request is left unchanged.
        /// </summary>
        private void AddRedundency(XElement candidate, XDocument newRequest)
        {
            // sometimes we have a different node with the same path in the decompiler (if there's sensitivity). Try to find the matching node and add the redundancy element
            var redCandidate = GetRelatedItemsForSelect(newRequest.Root, candidate.GetPath(), candidate.GetCompoundPath(), false);
            if (redCandidate.Count() <= 0)
            {
                // maybe selected item has been exchanged
                if (candidate.GetSystemQty() <= 0)
                {
                    // Related items are searched under the candidate element itself; anything
                    // other than exactly one match leaves the request as it is.
                    IEnumerable<XElement> currentResponseCands = GetRelatedItems(candidate, candidate.GetPath(), candidate.GetCompoundPath());
                    if (currentResponseCands == null) { return; }

                    if (currentResponseCands.Count() != 1) { return; }
                    XElement currentResponseCand = currentResponseCands.First();
                    if (currentResponseCand != null && currentResponseCand.GetUserQty() <= 0 && currentResponseCand.GetSystemQty() > 0)
                    {
                        candidate = currentResponseCand;
                    }
                }

                if (candidate.GetSystemQty() > 0)
                {
                    XContainer selects = GetRelevantRootForSelect(newRequest.Root, candidate.GetCompoundPath());
                    if (selects != null)
                    {
                        // When the relevant root is the whole document, the select must go into a
                        // SELECTIONS element, which is accepted only when there is exactly one.
                        if (selects is XDocument)
                        {
                            IEnumerable<XElement> selectionsList = selects.Descendants(CCWXML.CoreTags.SELECTIONS);
                            if (selectionsList != null && selectionsList.Count() == 1)
                            {
                                selects = selectionsList.First();
                            }
                            else
                            {
                                return;
                            }
                        }

                        var selection = new XElement(CCWXML.CoreTags.SELECT,
                        new XElement(CCWXML.CoreTags.PATH) { Value = candidate.GetPath() },
                        new XElement(CCWXML.CoreTags.QUANTITY) { Value = candidate.GetSystemQty().ToString() },
                        new XElement(CCWXML.CoreTags.SELECTION_TYPE) { Value = CCWXML.CoreValues.SYSTEM });
                        SetRedundencyFlagForNode(selection);

                        selects.Add(selection);
                        return;
                    }
                }
            }

            // Only the first match is flagged, because the loop returns after one pass.
            foreach (XElement redCand in redCandidate)
            {
                SetRedundencyFlagForNode(redCand);
                return;
            }
        }

        /// <summary>
        /// Creates the REDUNDANCY child if needed and sets it to TRUE, so calling it twice still
        /// leaves one element.
        /// </summary>
        private static void SetRedundencyFlagForNode(XElement item)
        {
            var redNode = item.Element(CCWXML.CoreTags.REDUNDANCY);
            if (redNode == null)
            {
                redNode = new XElement(CCWXML.CoreTags.REDUNDANCY);
                item.Add(redNode);
            }

            redNode.Value = CCWXML.CoreValues.TRUE;
        }

        /// <summary>
        /// For each related response item reporting hasredundancy TRUE, removes the REDUNDANCY
        /// child from every request select with that item's path under the relevant root; the
        /// selects themselves stay. Items without the flag are skipped, so the request may be left
        /// unchanged.
        /// </summary>
        private static void RemoveRedundency(XElement candidate, string path, XDocument newRequest)
        {
            var relatedItems = GetRelatedItems(candidate, path, null).Where(elem1 => elem1.GetNamedValue("hasredundancy") == CCWXML.CoreValues.TRUE);
            foreach (XElement redCandidate in relatedItems)
            {
                XContainer relevantRoot = GetRelevantRoot(newRequest.Root, candidate.GetCompoundPath());
                if (relevantRoot != null)
                {
                    var items = relevantRoot.Descendants(CCWXML.CoreTags.SELECT).Where(item => item.GetPath() == redCandidate.GetPath());
                    foreach (XElement item1 in items)
                    {
                        var itemNode = item1.Element(CCWXML.CoreTags.REDUNDANCY);
                        if (itemNode != null)
                        {
                            itemNode.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lowers candidate's quantity by qty units of its factor, taking selects newest first.
        /// Each select that fits in the remaining amount is dropped whole; the first one that is
        /// larger is reduced by UpdateQtyForExitingNode instead, which ends the loop. Example: qty
        /// 5, factor 1, selects holding 4 then 3 (newest): 3 is dropped, then 4 exceeds the
        /// remaining 2 and is set to 2, giving dropQty 5. With bForceDrop every select is dropped
        /// but elemQty is never measured, so dropQty stays 0 and the result is false.
        /// </summary>
        public bool DecrementBy(int qty, bool bForceDrop, XElement candidate, ref string err)
        {
            LinkedList<string> paths = new LinkedList<string>();

            string compoundpath = candidate.GetCompoundPath();

            int factor = candidate.GetFactor(false);

            IEnumerable<XElement> list = GetRelatedItemsForSelect(currentRequest.Root, candidate.GetPath(), compoundpath, true);
            foreach (XElement elem in list)
            {
                // AddFirst reverses document order, so the most recently added select is consumed
                // first.
                paths.AddFirst(elem.GetPath());
            }

            int dropQty = 0;
            foreach (string cur in paths)
            {
                if (!bForceDrop && dropQty >= qty)
                {
                    break;
                }

                int elemQty = 0;
                XElement elem = this.GetElementByPath(cur, compoundpath);

                if (elem != null)
                {
                    if (!bForceDrop)
                    {
                        // Config qty is divided by the factor, so a select of 6 with factor 2
                        // counts as 3 units.
                        elemQty = GetItemQtySingleForConfig(elem) / factor;
                        if (elemQty > qty - dropQty)
                        {
                            // The remainder is passed in units and applied to candidate, not to
                            // elem; UpdateQtyForExitingNode multiplies it back by the factor.
                            if (!UpdateQtyForExitingNode(elemQty - (qty - dropQty), ref err, candidate))
                            {
                                break;
                            }

                            dropQty = qty;
                            break;
                        }
                    }

                    // A failed drop stops the loop; earlier drops have already been committed one
                    // by one by Drop.
                    if (!this.Drop(elem, ref err))
                    {
                        break;
                    }

                    dropQty += elemQty;
                }
            }

            return dropQty != 0;
        }

        /// <summary>
        /// Sets candidate's total quantity to qty units. Zero drops the node. Otherwise qty is
        /// multiplied by the factor (except for a MAJORLINE), and the USER select, found or
        /// created, gets the total minus the system qty. A defaulted candidate with system qty also
        /// gets a SYSTEM select, and hybrid instances or items that ask for it have their
        /// descendants scaled. The request is posted, verified against the new total and committed.
        /// Example: qty 5, factor 2 and system qty 4 give a USER quantity of 6; with system qty 10
        /// the node is dropped.
        /// </summary>
        private bool UpdateQtyForExitingNode(int qty, ref string err, XElement candidate)
        {
            if (qty == 0)
            {
                return this.Drop(candidate, ref err);
            }

            try
            {
                qty = qty * (candidate.Name == CCWXML.CoreTags.MAJORLINE ? 1 : candidate.GetFactor(false));

                XDocument newRequest = XDocument.Parse(currentRequest.ToString());

                if (newRequest != null)
                {
                    // Stays 1 when the USER select is created here, which keeps it a nonzero
                    // divisor in UpdateQtyForDecends.
                    int curUserQty = 1;
                    int curSystemQty = candidate.GetSystemQty();
                    if (curSystemQty < 0) { curSystemQty = 0;}

                    XElement modify = GetElementByPathFromRequest(newRequest, candidate.GetPath(), candidate.GetCompoundPath(), CCWXML.CoreValues.USER);

                    // Without a USER select, one is created only for a defaulted candidate or one
                    // with system qty, and only when its roq value is not positive. With a
                    // positive roq, modify stays null and the quantity steps below are skipped.
                    if (modify == null)
                    {
                        if (!candidate.IsDefaulted() && curSystemQty == 0)
                        {
                            err = "Internal error: No element to attach";
                            return false;
                        }

                        if (candidate.GetIntNamedValue("roq") <= 0)
                        {
                            XElement selectRoot = GetSelectionRoot(newRequest, candidate.GetCompoundPath());
                            if (selectRoot == null) { return false; }
                            modify = new XElement(CCWXML.CoreTags.SELECT,
                                    new XElement(CCWXML.CoreTags.PATH) { Value = candidate.GetPath() },
                                    new XElement(CCWXML.CoreTags.QUANTITY) { Value = "1" },
                                    new XElement(CCWXML.CoreTags.SELECTION_TYPE) { Value = CCWXML.CoreValues.USER });
                            selectRoot.Add(modify);
                        }
                    }

                    if (modify != null) 
                    {
                        // When the system qty alone reaches the requested total, no user quantity
                        // remains, so the whole node is dropped instead.
                        if (qty - curSystemQty <= 0)
                        {
                            // we should drop the whole node with qty 0
                            return this.Drop(candidate, ref err);
                        }

                        if (modify.Element(CCWXML.CoreTags.QUANTITY) == null)
                        {
                            modify.Add(new XElement(CCWXML.CoreTags.QUANTITY) { Value = (qty - curSystemQty).ToString() });
                        }
                        else
                        {
                            // An existing USER select with a quantity of 0 or less is rejected
                            // rather than scaled.
                            curUserQty = modify.GetIntNamedValue(CCWXML.CoreTags.QUANTITY);
                            if (curUserQty <= 0)
                            {
                                return false;
                            }

                            modify.Element(CCWXML.CoreTags.QUANTITY).Value = (qty - curSystemQty).ToString();
                        }
                    }

                    // if candidate also has selected system qty we need to update qty
                    if (candidate.IsDefaulted() && curSystemQty > 0)
                    {
                        // A missing SYSTEM select is created; it starts at 1 and is then set to
                        // the current system qty, since its QUANTITY element already exists.
                        XElement selectSystem = GetElementByPathFromRequest(newRequest, candidate.GetPath(), candidate.GetCompoundPath(), CCWXML.CoreValues.SYSTEM);

                        if (selectSystem == null)
                        {
                            XElement selectRoot = GetSelectionRoot(newRequest, candidate.GetCompoundPath());
                            if (selectRoot == null) { return false; }
                            selectSystem = new XElement(CCWXML.CoreTags.SELECT,
                                    new XElement(CCWXML.CoreTags.PATH) { Value = candidate.GetPath() },
                                    new XElement(CCWXML.CoreTags.QUANTITY) { Value = "1" },
                                    new XElement(CCWXML.CoreTags.SELECTION_TYPE) { Value = CCWXML.CoreValues.SYSTEM });

                            selectRoot.Add(selectSystem);

                            if (selectSystem.Element(CCWXML.CoreTags.QUANTITY) == null)
                            {
                                selectSystem.Add(new XElement(CCWXML.CoreTags.QUANTITY) { Value = curSystemQty.ToString() });
                            }
                            else
                            {
                                selectSystem.Element(CCWXML.CoreTags.QUANTITY).Value = curSystemQty.ToString();
                            }
                        }
                    }

                    // if candidate is [#] (hybrid class instance) we need to update all descendents
                    if ((modify != null && IsUnderHybridInstanse(candidate) && candidate.GetPath() == candidate.GetCompoundPath()) || candidate.ShouldDuplicateDescendentQtys())
                    {
                        // Descendant selects are scaled by the ratio of the new total to the old
                        // user qty.
                        UpdateQtyForDecends(qty, candidate, newRequest, curUserQty);
                    }

                    string response = string.Empty;
                    this.GetResponse(SelectURL, newRequest.ToString(), out response);

                    if (string.IsNullOrEmpty(response))
                    {
                        err = "Internal error: Call to CORE has failed";
                        LogBackstate();
                        return false;
                    }

                    XDocument newResponse = XDocument.Parse(response);

                    // Verify receives the factor-adjusted total, which matches what the request
                    // now asks for.
                    if (!Verify(newRequest, newResponse, candidate.GetPath(), candidate.GetCompoundPath(), qty, ref err))
                    {
                        LogBackstate();
                        return false;
                    }

                    SetNewRequestAndResponse(newRequest, newResponse);

                    return true;
                }
            }
            catch (Exception e)
            {
                // Exceptions become the error text, and the method returns false with the state
                // unchanged.
                err = e.ToString();
            }

            return false;
        }

        /// <summary>
        /// Single commit point for every successful edit: both documents are replaced together, and
        /// the intermediate response is regenerated from the new request when the communicator
        /// reports check support.
        /// </summary>
        internal void SetNewRequestAndResponse(XDocument newRequest, XDocument newResponse)
        {
            currentRequest = newRequest;
            currentResponse = newResponse;
            if (this.communicator.OnCheckSupported())
            {
                currentIntermidiateResponse = GenerateIntermidiateXMLDoc(this.communicator, newRequest.ToString());
            }
        }

        /// <summary>
        /// Scales the quantity of every request select under the selection root that matches a
        /// selected descendant of candidate. Multiplication comes before the integer division to
        /// keep precision: a quantity of 3 with qty 10 and oldQty 4 becomes 30 / 4 = 7. The caller
        /// passes oldQty as 1 or as a positive select quantity, so it is not 0 there.
        /// </summary>
        private void UpdateQtyForDecends(int qty, XElement candidate, XDocument newRequest, int oldQty)
        {
            var descendentsPathes = from elem in candidate.Descendants() where elem.GetIsSelected() select elem.GetPath();

            XElement root = GetSelectionRoot(newRequest, candidate.GetCompoundPath());

            if (descendentsPathes != null && root != null)
            {
                foreach (string path in descendentsPathes)
                {
                    foreach (XElement select in root.Descendants(CCWXML.CoreTags.SELECT).Where(e => e.GetPath() == path))
                    {
                        int newQty = select.GetIntNamedValue(CCWXML.CoreTags.QUANTITY) * qty / oldQty;

                        if (select.Element(CCWXML.CoreTags.QUANTITY) == null)
                        {
                            select.Add(new XElement(CCWXML.CoreTags.QUANTITY) { Value = newQty.ToString() });
                        }
                        else
                        {
                            select.Element(CCWXML.CoreTags.QUANTITY).Value = newQty.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the request xaasterms blocks an edit should touch. For an item directly under
        /// an OPTION of a CLASS, these are the xaasterms of the selects for every selected item in
        /// all options of that class. Otherwise it is only the xaasterms on the selection root's
        /// HEADER. The list may be empty but is never null.
        /// </summary>
        private IEnumerable<XElement> GetXAASTerms(XElement elem, XElement root, XDocument newRequest)
        {
            List<XElement> xaasToReturn = new List<XElement>();
            if (elem?.Parent?.Name == CCWXML.CoreTags.OPTION)
            {
                var classParent = elem?.Parent?.Parent;

                // validate that the parent is a class, just for assurence
                if (classParent == null || classParent.Name != CCWXML.CoreTags.CLASS)
                {
                    return xaasToReturn;
                }

                var selected = from option in classParent.Elements(CCWXML.CoreTags.OPTION)
                               from item in option.Elements(CCWXML.CoreTags.ITEM)
                               where item.GetIsSelected()
                               select item;

                foreach (XElement selItem in selected)
                {
                    string selItemPath = selItem.GetPath();
                    // Only the first select with the item's path is consulted; selected items
                    // without such a select, or without xaasterms, add nothing.
                    var termsElem = root.Descendants(CCWXML.CoreTags.SELECT).FirstOrDefault(cur => cur.GetPath() == selItemPath)?.Element("xaasterms");

                    if (termsElem != null)
                    {
                        xaasToReturn.Add(termsElem);
                    }
                }
            }
            else
            {
                var xAASParams = root.Element(CCWXML.CoreTags.HEADER)?.Element("xaasterms");
                if (xAASParams != null)
                {
                    xaasToReturn.Add(xAASParams);
                }
            }
            return xaasToReturn;
        }

        /// <summary>
        /// Sets each date in toSet as the requested value on every matching terms block, then
        /// checks each date on the response element. Dates are written as MM/dd/yyyy with the
        /// invariant culture; the same format is used for the check, so both sides agree.
        /// </summary>
        public bool UpdateXAASDateParam(
            XElement elem,
            IEnumerable<Tuple<string /*key*/, DateTime /*value*/>> toSet,
            ref string err)
        {
            err = null;

            XDocument newRequest = XDocument.Parse(currentRequest.ToString());
            if (newRequest == null)
            {
                return false;
            }

            string compoundPath = elem.GetCompoundPath();
            XElement root = GetSelectionRoot(newRequest, compoundPath);
            if (root == null)
            {
                return false;
            }

            // Fails when no terms block is found, before any request is posted.
            var xaasParams = this.GetXAASTerms(elem, root, newRequest);

            if (xaasParams == null || !xaasParams.Any())
            {
                return false;
            }

            foreach (var xAASParams in xaasParams)
            {
                // Any startdate is removed from every block, so a start date not supplied in toSet
                // is dropped from the request.
                var checkExisting = xAASParams.Element("startdate");
                if (checkExisting != null)
                {
                    checkExisting.Remove();
                }

                // Before an enddate is discarded, the selected initial and prepay values are
                // rounded to whole numbers.
                checkExisting = xAASParams.Element("enddate");
                if (checkExisting != null)
                {
                    RoundSelected(checkExisting, elem, "initial");
                    RoundSelected(checkExisting, elem, "prepay");
                    checkExisting.Remove();
                }

                // always refresh all values
                foreach (var tup in toSet)
                {
                    var key = tup.Item1;
                    var value = tup.Item2;

                    // The request side uses un-namespaced child names, while the response below is
                    // read through the namespaced xaasterms.
                    var newEle = xAASParams?.Element(key);
                    if (newEle == null)
                    {
                        newEle = new XElement(key);
                        xAASParams.Add(newEle);
                    }

                    var dateString = value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                    newEle.SetAttributeValue("requested", dateString);
                }
            }

            string response = string.Empty;
            this.GetResponse(SelectURL, newRequest.ToString(), out response);
            if (string.IsNullOrEmpty(response))
            {
                err = "Internal error: Call to CORE has failed";
                LogBackstate();
                return false;
            }

            XDocument newResponse = XDocument.Parse(response);
            if (newResponse == null)
            {
                return false;
            }

            // The response element is located by the edited element's own path, even when several
            // option blocks were written.
            XElement responseElement = GetElementByPath(newResponse, elem.GetPath(), compoundPath);
            if (responseElement == null)
            {
                return false;
            }

            // verify
            const string XAAS_TERMS_NAMESPACE = "urn:q1fy16";
            XNamespace XAAS_TERMS_NS = XAAS_TERMS_NAMESPACE;
            foreach (var tup in toSet)
            {
                var key = tup.Item1;
                var value = tup.Item2;

                var dateString = value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                var verified = responseElement.Element(XAAS_TERMS_NS + "xaasterms")?.Element(key);
                if (verified == null)
                {
                    return false;
                }

                // Each requested date must come back as the identical string; a missing element
                // fails without a message, and a different value fails with Operation failed.
                if (verified.Attribute("requested")?.Value != dateString)
                {
                    err = "Operation failed";
                    return false;
                }
            }

            SetNewRequestAndResponse(newRequest, newResponse);

            return true;
        }

        /// <summary>
        /// Rounds the selected attribute of terms/key in the request block that holds check (an
        /// enddate element). The value comes from the response element's namespaced xaasterms and
        /// falls back to the request's own selected value; it is parsed and written with en-US
        /// formatting. Math.Round rounds halves to even, so 12.4 becomes 12, 2.5 becomes 2 and 3.5
        /// becomes 4. Nothing changes when the request block has no such key or the value does not
        /// parse.
        /// </summary>
        private static void RoundSelected(XElement check, XElement elem, string key)
        {
            const string XAAS_TERMS_NAMESPACE = "urn:q1fy16";
            XNamespace XAAS_TERMS_NS = XAAS_TERMS_NAMESPACE;
            var xAASParams = check.Parent?.Element("terms")?.Element(key);

            var xaasStr = elem?.Element(XAAS_TERMS_NS + "xaasterms")?.Element("terms")?.Element(key)?.Attribute("selected")?.Value;
           
            if (xAASParams != null)
            {
                if (string.IsNullOrEmpty(xaasStr))
                {
                    xaasStr = xAASParams.Attribute("selected")?.Value;
                }

                double d1 = 0.0;
                if (!string.IsNullOrEmpty(xaasStr) && double.TryParse(xaasStr, NumberStyles.Any, new CultureInfo("en-US"), out d1))
                {
                    double rounded = Math.Round(d1);
                    xAASParams.SetAttributeValue("selected", rounded.ToString(new CultureInfo("en-US")));
                }
            }
        }

        /// <summary>
        /// Sets the selected attribute of the terms child named keyName in each terms block from
        /// GetXAASTerms, then posts the request. The reply is accepted only if the response element
        /// reports the same value. Matching uses the local name, so namespaces are ignored on both
        /// sides. A block without that key fails before anything is posted.
        /// </summary>
        public bool UpdateXAASTerm(XElement elem, string keyName, string value, ref string err)
        {
            err = null;

            XDocument newRequest = XDocument.Parse(currentRequest.ToString());
            if (newRequest == null)
            {
                return false;
            }

            string compoundPath = elem.GetCompoundPath();
            XElement root = GetSelectionRoot(newRequest, compoundPath);
            if (root == null)
            {
                return false;
            }

            var xaasParams = this.GetXAASTerms(elem, root, newRequest);

            if (xaasParams == null || !xaasParams.Any())
            {
                return false;
            }

            foreach (var xaasParam in xaasParams)
            {
                // LocalName comparison finds the key whether or not the terms child is namespaced.
                var keyVal = xaasParam?.Element("terms")?.Elements()?.FirstOrDefault(cur => cur.Name?.LocalName == keyName);
                if (keyVal == null)
                {
                    return false;
                }

                // always refresh all values
                keyVal.SetAttributeValue("selected", value);
            }

            string response = string.Empty;
            this.GetResponse(SelectURL, newRequest.ToString(), out response);
            if (string.IsNullOrEmpty(response))
            {
                err = "Internal error: Call to CORE has failed";
                LogBackstate();
                return false;
            }

            XDocument newResponse = XDocument.Parse(response);
            if (newResponse == null)
            {
                return false;
            }

            var responseElement = GetElementByPath(newResponse, elem.GetPath(), compoundPath);
            if (responseElement == null)
            {
                LogBackstate();
                return false;
            }

            const string XAAS_TERMS_NAMESPACE = "urn:q1fy16";
            XNamespace XAAS_TERMS_NS = XAAS_TERMS_NAMESPACE;
            var verified = responseElement.Element(XAAS_TERMS_NS + "xaasterms")?.Element("terms")?.Elements()?.FirstOrDefault(cur => cur.Name?.LocalName == keyName);
            if (verified == null)
            {
                LogBackstate();
                return false;
            }

            // A selected value that the core changed or dropped counts as a failure.
            if (verified.Attribute("selected")?.Value != value)
            {
                err = "Operation failed";
                LogBackstate();
                return false;
            }

            // make sure that we are not trying to select a value which is out of range
            if (verified.Name == "initial" && verified.Attribute("min") == null)
            {
                // Four parents up from initial, through terms, xaasterms and the item, is the
                // item's parent. For an initial reported without a min attribute, the value is
                // rejected when that parent is an OPTION, and the error is also recorded through
                // AddError.
                if (verified?.Parent?.Parent?.Parent?.Parent?.Name == CCWXML.CoreTags.OPTION)
                {
                    err = "Operation failed. Value " + value + " could not be selected.";
                    this.AddError(err);
                    LogBackstate();
                    return false;
                }
            }

            SetNewRequestAndResponse(newRequest, newResponse);

            return true;
        }

        /// <summary>
        /// Adds or removes startdate and enddate in the request terms blocks. qty is only compared
        /// with 0: zero removes nodeName, and removing startdate also removes enddate. Otherwise
        /// both dates must exist in the namespaced xaasterms of root, and missing request dates are
        /// filled from their requested or from attribute. The reply is committed after a parse,
        /// without further checks.
        /// </summary>
        public bool UpdateXAASRangeNode(XElement elem, string nodeName, int qty, ref string err)
        {
            const string XAAS_TERMS_NAMESPACE = "urn:q1fy16";
            XNamespace XAAS_TERMS_NS = XAAS_TERMS_NAMESPACE;
            XDocument newRequest = XDocument.Parse(currentRequest.ToString());
            if (newRequest == null)
            {
                return false;
            }

            // NOTE: the passed in elem will be a terms node for startdate/enddate - we need to get the owning xaasterms node
            var root = elem.Name?.LocalName == "xaasterms" ? elem.Parent : elem;

            string compoundPath = elem.GetCompoundPath();
            XElement selectRoot = GetSelectionRoot(newRequest, compoundPath);
            if (selectRoot == null)
            {
                return false;
            }

            var xaasParams = this.GetXAASTerms(elem, selectRoot, newRequest);

            if (xaasParams == null || !xaasParams.Any())
            {
                return false;
            }

            foreach (var xAASParams in xaasParams)
            {
                if (qty == 0)
                {
                    var checkExisting = xAASParams?.Element(nodeName);
                    if (checkExisting != null)
                    {
                        checkExisting.Remove();
                    }

                    if (nodeName == "startdate")
                    {
                        checkExisting = xAASParams?.Element("enddate");
                        if (checkExisting != null)
                        {
                            checkExisting.Remove();
                        }
                    }
                }
                else
                {
                    // Values are read from the element passed in (or its parent), not from the
                    // request copy.
                    var xaasTermsElem = root.Element(XAAS_TERMS_NS + "xaasterms");
                    if (xaasTermsElem == null)
                    {
                        return false;
                    }

                    var start = xaasTermsElem.Element("startdate");
                    var end = xaasTermsElem.Element("enddate");
                    if (start == null || end == null)
                    {
                        return false;
                    }
                    
                    // startdate is added only when the block lacks one, whereas enddate below is
                    // added whenever nodeName is enddate.
                    if (xAASParams?.Element("startdate") == null)
                    {
                        // requested takes priority over from; when neither exists, reading from's
                        // Value throws, and this method has no catch.
                        var val = start.Attribute("requested") != null ? start.Attribute("requested").Value : start.Attribute("from").Value;
                        if (val == null)
                        {
                            return false;
                        }

                        // just backfill from what exists on the request
                        xAASParams.Add(new XElement("startdate", new XAttribute("requested", val)));
                    }

                    if (nodeName == "enddate")
                    {
                        var val = end.Attribute("requested") != null ? end.Attribute("requested").Value : end.Attribute("from").Value;
                        if (val == null)
                        {
                            return false;
                        }

                        xAASParams.Add(new XElement("enddate", new XAttribute("requested", val)));
                    }
                }
            }

            string response = null;
            this.GetResponse(SelectURL, newRequest.ToString(), out response);
            if (string.IsNullOrEmpty(response))
            {
                err = "Internal error: Call to CORE has failed";
                LogBackstate();
                return false;
            }
            
            XDocument newResponse = XDocument.Parse(response);

            if (newResponse == null)
            {
                return false;
            }

            SetNewRequestAndResponse(newRequest, newResponse);

            return true;
        }

        /// <summary>
        /// Sets the quantity of elem's select in the request and keeps only the selects the core
        /// still reports as selected. For a QUESTION or OPTION with qty 0, every child item's
        /// select is removed and the quantity check is skipped. Otherwise an existing select is
        /// removed for 0 or set to qty as USER, and a missing one is added, after first clearing
        /// the sibling selects of a RADIO group. The reply must give the response element at least
        /// qty; then selects whose items are not selected are dropped and the request is reposted.
        /// </summary>
        public bool UpdateXAASQty(XElement elem, int qty, ref string err)
        {
            err = null;

            XDocument newRequest = XDocument.Parse(currentRequest.ToString());
            if (newRequest == null)
            {
                return false;
            }

            string compoundPath = elem.GetCompoundPath();
            string path = elem.GetPath();

            XElement root = GetSelectionRoot(newRequest, compoundPath);
            if (root == null)
            {
                return false;
            }

            bool bAllDefaulted = false;
            if ((elem.Name == CCWXML.CoreTags.QUESTION || elem.Name == CCWXML.CoreTags.OPTION) && qty == 0)
            {
                var items = elem.Elements(CCWXML.CoreTags.ITEM);
                bAllDefaulted = true;
                foreach (var item in items)
                {
                    string curPath = item.GetPath();
                    if (curPath != null)
                    {
                        // Only direct SELECT children of the selection root are searched, here and
                        // below.
                        var relatedSelect = root.Elements(CCWXML.CoreTags.SELECT).FirstOrDefault(cur => cur.GetPath() == curPath);
                        if (relatedSelect != null)
                        {
                            relatedSelect.Remove();
                        }
                    }
                }
            }
            else
            {
                var selectElem = root.Elements(CCWXML.CoreTags.SELECT).FirstOrDefault(cur => cur.GetPath() == path);
                if (selectElem != null)
                {
                    if (qty == 0)
                    {
                        selectElem.Remove();
                    }
                    else
                    {
                        var selectQty = selectElem.Element(CCWXML.CoreTags.QUANTITY);
                        if (selectQty == null)
                        {
                            selectQty = new XElement(CCWXML.CoreTags.QUANTITY);
                            selectElem.Add(selectQty);
                        }
                        selectQty.Value = qty.ToString();

                        var selectType = selectElem.Element(CCWXML.CoreTags.SELECTION_TYPE);
                        if (selectType == null)
                        {
                            selectType = new XElement(CCWXML.CoreTags.SELECTION_TYPE);
                            selectElem.Add(selectType);
                        }

                        selectType.Value = CCWXML.CoreValues.USER;
                    }
                }
                else
                {
                    // unfortunately the core does not do this, but we need to manuelly update the type to USER for
                    // radio checkboxes, otherwise the sensor will get confused and this line will not be returned
                    var parentUi = elem.Parent?.Element(CCWXML.CoreTags.UI);
                    if (parentUi != null)
                    {
                        // In a RADIO group only one item may be chosen, so the selects of all
                        // siblings, elem included, are removed before the new one is added.
                        if (parentUi.Attribute("controltype")?.Value == "RADIO")
                        {
                            foreach (var item in elem.Parent.Elements(CCWXML.CoreTags.ITEM))
                            {
                                var relatedSelect = root.Elements(CCWXML.CoreTags.SELECT).FirstOrDefault(cur => cur.GetPath() == item.GetPath());
                                if (relatedSelect != null)
                                {
                                    relatedSelect.Remove();
                                }
                            }
                        }
                    }

                    // if its not in the root, add a new select element
                    root.Add(new XElement(CCWXML.CoreTags.SELECT,
                        new XElement(CCWXML.CoreTags.PATH) { Value = path },
                        new XElement(CCWXML.CoreTags.QUANTITY) { Value = qty.ToString() },
                        new XElement(CCWXML.CoreTags.SELECTION_TYPE) { Value = CCWXML.CoreValues.USER }));
                }
            }

            string response = null;
            this.GetResponse(SelectURL, newRequest.ToString(), out response);
            if (string.IsNullOrEmpty(response))
            {
                err = "Internal error: Call to CORE has failed";
                LogBackstate();
                return false;
            }

            XDocument newResponse = XDocument.Parse(response);
            if (newResponse == null)
            {
                return false;
            }

            // log the request/response for any unhandled cases
            var responseElem = GetElementByPath(newResponse, elem.GetPath(), compoundPath);
            if (responseElem == null)
            {
                LogBackstate();
                return false;
            }

            // Example: asking for 3 when the reply reports 2 fails and records errors.
            if (!bAllDefaulted && GetItemQtySingleForConfig(responseElem) < qty)
            {
                GenerateErrors(newRequest, newResponse);
                LogBackstate();
                return false;
            }

            // drop the selects that did not end up selected
            List<XElement> selectsTodrop = new List<XElement>();
            // Compares each remaining select with the reply, collecting for removal any select
            // whose item is missing or not selected.
            foreach (var elem1 in root.Elements(CCWXML.CoreTags.SELECT))
            {
                var candidate1 = GetElementByPath(newResponse, elem1.GetPath(), compoundPath);
                if (candidate1 == null || candidate1.GetNamedValue("selected") != CCWXML.CoreValues.TRUE)
                {
                    selectsTodrop.Add(elem1);
                }
            }

            // Removing selects can change the configuration, so the request is posted again, and
            // that reply is the one committed.
            if (selectsTodrop.Any())
            {
                // refresh request/response as it might have been affected
                foreach (var curP1 in selectsTodrop)
                {
                    curP1.Remove();
                }

                response = null;
                this.GetResponse(SelectURL, newRequest.ToString(), out response);
                if (string.IsNullOrEmpty(response))
                {
                    err = "Internal error: Call to CORE has failed";
                    LogBackstate();
                    return false;
                }

                newResponse = XDocument.Parse(response);
                if (newResponse == null)
                {
                    return false;
                }
            }

            SetNewRequestAndResponse(newRequest, newResponse);

            return true;
        }

        /// <summary>
        /// Entry point for setting an element to qty units. Dropping a subscription to 0 goes
        /// through Drop. For qty 0 or a non-subscription, an existing node found by
        /// FindExistingForChangeQty is set directly. Otherwise sibling choices under a single
        /// selection are cleared, and the difference from the current units is added or
        /// decremented. Example: 6 configured with factor 2 is 3 units; qty 5 calls AddNew with 2,
        /// which AddNewSingle turns into a select of 4, while qty 1 calls DecrementBy with 2.
        /// </summary>
        public bool UpdateQty(XElement elem, int qty, ref string err)
        {
            bool isSubsc = IsSubscription(elem);

            // in case dropping subscription we do not use updates
            if (isSubsc && qty == 0)
            {
                return this.Drop(elem, ref err);
            }

            XElement newCand = qty == 0 || !isSubsc ? FindExistingForChangeQty(elem) : null;
            bool bRet = false;
            if (newCand != null)
            {
                bRet = this.UpdateQtyForExitingNode(qty, ref err, newCand);   
            }
            else
            {
                this.CleanupItemUnderSingleSelection(elem, ref err, ref bRet);

                // A subscription counts as 0 units, so the full qty reaches AddNew and becomes the
                // requested duration.
                int currentQty = isSubsc ? 0 : (GetItemQty(elem) / elem.GetFactor(false));
                if (qty >= currentQty)
                {
                    bRet = this.AddNew(qty - currentQty, elem, ref err);
                }
                else
                {
                    bRet = this.DecrementBy(currentQty - qty, false, elem, ref err);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Logs currentRequest and currentResponse, which at each call site in this class still
        /// hold the last committed state, from before the failed step.
        /// </summary>
        private void LogBackstate()
        {
            this.communicator.LogState("backstate", this.CurrentRequest.ToString(), this.CurrentResponse.ToString());
        }

        /// <summary>
        /// Under a single-selection group that is not a hybrid class, force-drops the first sibling
        /// item other than elem that has a positive quantity, so the new choice does not sit beside
        /// an old one. At most one sibling is dropped, and bRet is left as the caller passed it.
        /// </summary>
        private void CleanupItemUnderSingleSelection(XElement elem, ref string err, ref bool bRet)
        {
            if (elem.IsUnderSingleSelection() && !CCWXMLParser.IsUnderHybridClass(elem))
            {
                foreach (var elem1 in elem.Parent.Elements(CCWXML.CoreTags.ITEM))
                {
                    if (!(elem1.GetPath() == elem.GetPath() || GetItemQty(elem1) <= 0))
                    {
                        this.DecrementBy(0, true, elem1, ref err);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Drops only when the candidate has a user quantity; any error text is discarded.
        /// </summary>
        public void Drop(XElement candidate)
        {
            string err = string.Empty;
            if (candidate.GetUserQty() > 0)
            {
                this.Drop(candidate, ref err);
            }
        }

        /// <summary>
        /// A subscription candidate is a SKU element directly under a SUBSCRIPTIONBAND.
        /// </summary>
        public bool IsCandidateSubsc(XElement candidate)
        {
            return candidate.Parent != null &&
                candidate.Parent.Name == CCWXML.CoreTags.SUBSCRIPTIONBAND &&
                candidate.Name == CCWXML.CoreTags.SKU;
        }

        /// <summary>
        /// Removes candidate and its selected descendants from a copy of the request, then posts
        /// and commits. Subscription SKUs and SELECTEDSERVICESKU elements instead remove their
        /// SUBSCRIPTION through UpdateSubscription. A fixed item met in the collection stops the
        /// drop, with its message added through AddError. The reply is parsed without an emptiness
        /// check; an empty reply makes the parse throw, which the catch turns into err and false.
        /// </summary>
        public bool Drop(XElement candidate, ref string err)
        {
            try
            {
                if (IsCandidateSubsc(candidate))
                {
                    return UpdateSubscription(candidate, 0, false, ref err);
                }

                //support for services with selections as defaults
                if (candidate.Name == CCWXML.CoreTags.SELECTEDSERVICESKU)
                {
                    return UpdateSubscription(candidate, 0, false, ref err);
                }

                {
                    XDocument newRequest = XDocument.Parse(currentRequest.ToString());

                    string selectPath = null;
                    IEnumerable<string> containers = null;

                    IEnumerable<XElement> col;
                    CollectRelatredItemsForDeleteAndClone(candidate, newRequest, out selectPath, out containers, out col);
                    // col is a lazy query over the request; copying it into a list first lets
                    // elements be removed without changing the sequence being iterated.
                    List<XElement> all = new List<XElement>();

                    if (col != null)
                    {
                        all.AddRange(col);
                    }

                    foreach (XElement item in all)
                    {
                        string curPath = item.GetPath();
                        string dropErrorMsg = string.Empty;
                        if (this.IsFixedItem(selectPath, curPath, ref dropErrorMsg) > 0)
                        {
                            this.AddError(dropErrorMsg);
                            return false;
                        }

                        // A match that is a container, or whose PATH carries a mapping attribute,
                        // has its parent element removed with everything in it, and the loop ends,
                        // leaving later matches in place.
                        if (containers != null && containers.Contains(curPath))
                        {
                            item.Parent.Remove();
                            break;
                        }

                        if (item.Element(CCWXML.CoreTags.PATH) != null && item.Element(CCWXML.CoreTags.PATH).Attribute(CCWXML.CoreAttributes.MAPPING) != null)
                        {
                            item.Parent.Remove();
                            break;
                        }

                        item.Remove();
                    }

                    string response = string.Empty;
                    this.GetResponse(SelectURL, newRequest.ToString(), out response);

                    var newResponse = XDocument.Parse(response);
                    this.SetNewRequestAndResponse(newRequest, newResponse);

                    return true;
                }
            }
            catch (Exception e)
            {
                err = e.ToString();
            }

            return false;
        }

        /// <summary>
        /// Gathers what a drop or clone works on. compoundPath1 gets the candidate's
        /// GetCompoundPathEx, and containers lists the paths of every selected element in the
        /// candidate's document whose path equals its compound path. col lists the elements of
        /// newRequest whose path is the candidate's or one of its selected descendants'. With a
        /// compound path, the search is limited to the SELECTIONS element holding a SELECT for that
        /// path; if none holds one, rootElement is null and the Descendants call throws. containers
        /// and col are lazy and are evaluated only when enumerated.
        /// </summary>
        private static void CollectRelatredItemsForDeleteAndClone(
            XElement candidate,
            XDocument newRequest,
            out string compoundPath1,
            out IEnumerable<string> containers,
            out IEnumerable<XElement> col)
        {
            string selectPath1 = candidate.GetPath();
            string compoundPath = candidate.GetCompoundPathEx();
            compoundPath1 = compoundPath;

            IEnumerable<string> selChildPathes = from elem in candidate.Descendants() where elem.GetIsSelected() select elem.GetPath();

            containers = from elem in candidate.Document.Descendants() where elem.GetIsSelected() && elem.GetPath() == elem.GetCompoundPath() select elem.GetPath();

            // The set removes duplicate paths, so each path is matched once against the request.
            HashSet<string> toDropPathes = new HashSet<string>();
            toDropPathes.Add(selectPath1);

            if (selChildPathes != null)
            {
                foreach (string selChild in selChildPathes)
                {
                    if (!string.IsNullOrEmpty(selChild))
                    {
                        toDropPathes.Add(selChild);
                    }
                }
            }

            XContainer rootElement = newRequest;
            if (!string.IsNullOrEmpty(compoundPath))
            {
                rootElement = newRequest.Descendants(CCWXML.CoreTags.SELECTIONS).Where(cur => cur.Elements(CCWXML.CoreTags.SELECT).FirstOrDefault(cur1 => cur1.GetPath() == compoundPath) != null).FirstOrDefault();
            }
            col = rootElement.Descendants().Where(elem => toDropPathes.Contains(elem.GetPath()));
        }

        /// <summary>
        /// Removes user choices from a copy of the request and adopts the reply. For a bundle every
        /// SELECTIONS block goes; otherwise every SELECT except the first in document order is
        /// removed. All SUBSCRIPTION elements go too, except fixed items when fixedItemsInfo is
        /// set. HasBeenChanged starts true and becomes false only when the resulting request text
        /// equals the current one, in which case nothing is committed.
        /// </summary>
        public bool ResetConfiguration(ref bool HasBeenChanged)
        {
            HasBeenChanged = true;
            {
                // The XDocument copy constructor gives a separate tree, so removals here do not
                // affect currentRequest.
                XDocument newRequest = new XDocument(currentRequest);

                //reset initial configuration
                List<XElement> elems = new List<XElement>();

                if (IsBundle)
                {
                    IEnumerable<XElement> col = newRequest.Descendants(CCWXML.CoreTags.SELECTIONS);
                    if (col != null)
                    {
                        elems.AddRange(col);
                    }
                }
                else
                {
                    IEnumerable<XElement> col = newRequest.Descendants(CCWXML.CoreTags.SELECT);
                    bool root = true;
                    if (col != null)
                    {
                        foreach (XElement curElem in col)
                        {
                            if (root)
                            {
                                root = false;
                                continue;
                            }

                            elems.Add(curElem);
                        }
                    }
                }

                if (true)
                {
                    IEnumerable<XElement> col = newRequest.Descendants(CCWXML.CoreTags.SUBSCRIPTION);
                    if (col != null)
                    {
                        foreach (XElement curElem in col)
                        {
                            elems.Add(curElem);
                        }
                    }
                }

                // Elements were gathered into a list first, so removing them does not disturb the
                // Descendants enumerations.
                foreach (XElement elem in elems)
                {
                    string path = string.Empty;
                    bool bDrop = true;
                    if (fixedItemsInfo != null && IsFixedItem(GetCompoundPathFromSelect(elem), elem.GetPath(), ref path) > 0)
                    {
                        bDrop = false;
                    }

                    if (bDrop)
                    {
                        elem.Remove();
                    }
                }

                string response = string.Empty;
                this.GetResponse(SelectURL, newRequest.ToString(), out response);
                // A failed call returns false with HasBeenChanged still true and no state change.
                if (string.IsNullOrEmpty(response))
                {
                    return false;
                }

                XDocument newResponse = XDocument.Parse(response);
                // The comparison happens after the core call, so an unchanged reset still costs
                // one round trip.
                if (newRequest.ToString() == this.CurrentRequest.ToString())
                {
                    HasBeenChanged = false;
                    return true;
                }

                this.SetNewRequestAndResponse(newRequest, newResponse);

                return true;
            }
        }

        /// <summary>
        /// Removes every SUBSCRIPTION from a copy of the request, posts it and commits the reply
        /// without verification; an empty reply returns false and changes nothing.
        /// </summary>
        public bool ClearAllSubscriptions()
        {
            {
                XDocument newRequest = new XDocument(currentRequest);

                //reset initial configuration
                List<XElement> elems = new List<XElement>();

                IEnumerable<XElement> col = newRequest.Descendants(CCWXML.CoreTags.SUBSCRIPTION);
                if (col != null)
                {
                    foreach (XElement curElem in col)
                    {
                        elems.Add(curElem);
                    }
                }

                foreach (XElement elem in elems)
                {
                    elem.Remove();
                }

                string response = string.Empty;
                this.GetResponse(SelectURL, newRequest.ToString(), out response);
                if (string.IsNullOrEmpty(response))
                {
                    return false;
                }

                XDocument newResponse = XDocument.Parse(response);
                this.SetNewRequestAndResponse(newRequest, newResponse);

                return true;
            }
        }

        /// <summary>
        /// Adds items into configuration and fills mapping dictionaries for the clone machine.
        /// </summary>
        /// <param name="elem">Parent item that is being cloned</param>
        /// <param name="Qty">Qty of instances to add</param>
        /// <param name="oldToNewMapList">Return value - dictionary representation of mapping list. Key - path, value - dictionary with pathes for each container</param>
        /// <returns>True if at least one instance was added</returns>
        public bool CloneTreeItem(XElement elem, int Qty, List<Dictionary<string, Dictionary<string, string>>> oldToNewMapList)
        {
            // Each instance gets its own map; the first failed single clone ends the loop, and
            // earlier instances stay committed.
            bool bRet = false;
            for (int i = 0; i < Qty; i++)
            {
                Dictionary<string, Dictionary<string, string>> oldToNewMap = new Dictionary<string, Dictionary<string, string>>();
                if (!this.CloneTreeItemSingle(elem, oldToNewMap))
                {
                    break;
                }

                oldToNewMapList.Add(oldToNewMap);
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Adds single item into configuration and fills mapping dictionary for the clone machine.
        /// </summary>
        /// <param name="candidate">Parent item that is being cloned</param>
        /// <param name="oldToNewMap">Filled with the dictionary representation of mapping list. Key - path, value - dictionary with pathes for each container</param>
        /// <returns>True if the instance was added</returns>
        public bool CloneTreeItemSingle(XElement candidate, Dictionary<string, Dictionary<string, string>> oldToNewMap)
        {
            // AddNewSingle first creates a new instance from the :-1: form of the candidate's
            // path. Each collected child select is then copied to the new location one request at
            // a time, verified and committed, with its old and new paths recorded. Once the
            // instance exists the method returns true, even if a later child copy stops the loop,
            // so not every child may have been copied.
            if (candidate.Document == null)
            {
                return false;
            }

            IEnumerable<string> containers;
            IEnumerable<XElement> col;
            string compoundPath;
            // Collected from currentRequest directly; the helper only reads, so the live request
            // is not changed.
            CollectRelatredItemsForDeleteAndClone(candidate, currentRequest, out compoundPath, out containers, out col);

            if (col == null || col.Count() == 0)
            {
                return false;
            }

            string originalCandidatePath = candidate.GetPath();
            if (string.IsNullOrEmpty(originalCandidatePath))
            {
                return false;
            }

            // The candidate path must have at least two colons, neither at position 0; the segment
            // between the last two is the instance number.
            int index2 = originalCandidatePath.LastIndexOf(':');
            if (index2 <= 0)
            {
                return false;
            }

            int index1 = originalCandidatePath.Substring(0, index2).LastIndexOf(':');
            if (index1 <= 0)
            {
                return false;
            }

            // Example: A:B:3:C has index1 3 and index2 5, giving A:B:-1:C, the placeholder form
            // that AddNewSingle resolves to a fresh instance.
            string instancePath = originalCandidatePath.Substring(0, index1 + 1) + "-1" + originalCandidatePath.Substring(index2);

            // A candidate that is its own container is looked up without a compound path.
            XElement elem = this.GetElementByPath(instancePath, compoundPath == originalCandidatePath ? null : compoundPath);
            if (elem == null)
            {
                return false;
            }

            string err = null;
            string parentPath = null;
            // bConsiderFactor is false, so the candidate's user qty is passed as is.
            if (!AddNewSingle(false, candidate.GetUserQty(), elem, ref err, ref parentPath))
            {
                return false;
            }

            if (parentPath == null)
            {
                return false;
            }

            // For a top-level container, the new instance path becomes the container to search;
            // otherwise children stay in the original compound path.
            var pathToSearch = compoundPath == originalCandidatePath ? parentPath : compoundPath;

            string localParentPath = !string.IsNullOrEmpty(pathToSearch) ? pathToSearch : parentPath;
            var localOldToNewMap = new Dictionary<string, string>();
            var oldTopLevelPath = compoundPath != null ? compoundPath : string.Empty;
            var newTopLevelPath = pathToSearch != null ? pathToSearch : string.Empty;

            // The outer key is the old top-level path (empty when there is none). The inner map
            // records the top-level rename, when it changed, and the candidate's old path against
            // its new one.
            oldToNewMap.Add(oldTopLevelPath, localOldToNewMap);
            if (oldTopLevelPath != newTopLevelPath)
            {
                localOldToNewMap[oldTopLevelPath] = newTopLevelPath;
            }

            if (!localOldToNewMap.ContainsKey(originalCandidatePath))
            {
                localOldToNewMap[originalCandidatePath] = parentPath;
            }

            // Example: original A:B:3:C gives pathPrefix A:B:3:, and new path A:B:7:C gives
            // parentPathPrefix A:B:7:, so a child A:B:3:D becomes A:B:7:D.
            string pathPrefix = originalCandidatePath.Substring(0, index2 + 1);
            int parentPathIndex = parentPath.LastIndexOf(':');
            if (parentPathIndex <= 0)
            {
                return false;
            }

            string parentPathPrefix = parentPath.Substring(0, parentPathIndex + 1);

            foreach (XElement col1 in col)
            {
                string itemPath = col1.GetPath();
                if (itemPath == originalCandidatePath)
                {
                    continue;
                }

                int factor = 1;
                XElement cur = this.GetElementByPath(itemPath, compoundPath);
                if (cur == null)
                {
                    break;
                }

                // The child's configured quantity becomes the qty that Verify expects at the new
                // path.
                factor = GetItemQtySingleForConfig(cur);

                string newPath = null;
                // When the candidate is a top-level container, its children keep their paths
                // because they are placed under the new container's selections. Otherwise the path
                // prefix is rewritten, and a child outside that prefix stops the loop.
                if (pathToSearch == parentPath)
                {
                    newPath = itemPath;
                }
                else
                {
                    if (itemPath.IndexOf(pathPrefix) != 0)
                    {
                        break;
                    }

                    newPath = itemPath.Replace(pathPrefix, parentPathPrefix);
                }

                if (string.IsNullOrEmpty(newPath))
                {
                    break;
                }

                // Each child is added to a fresh copy of the current request, which already
                // includes the children committed in earlier passes.
                XDocument newRequest = new XDocument(currentRequest);
                // The copy is placed beside the select that carries localParentPath, inside that
                // select's parent.
                XElement selectNewNode = newRequest.Descendants().Where(cur1 => cur1.GetPath() == localParentPath && cur1.Name == CCWXML.CoreTags.SELECT).FirstOrDefault();
                if (selectNewNode == null)
                {
                    break;
                }

                XElement parentNewNode = selectNewNode.Parent;
                if (parentNewNode == null)
                {
                    break;
                }

                // XElement's copy constructor duplicates col1, so the source request is untouched.
                XElement newNode = new XElement(col1);

                XElement pathNewNode = newNode.Element(CCWXML.CoreTags.PATH);

                if (pathNewNode == null)
                {
                    break;
                }

                pathNewNode.Value = newPath;

                parentNewNode.Add(newNode);

                string newResponseStr = string.Empty;
                this.GetResponse(SelectURL, newRequest.ToString(), out newResponseStr);
                if (string.IsNullOrEmpty(newResponseStr))
                {
                    this.LogBackstate();
                    err = "Internal error: Call to CORE has failed";
                    break;
                }

                XDocument newResponse = XDocument.Parse(newResponseStr);
                if (!this.Verify(newRequest, newResponse, newPath, pathToSearch, factor, ref err))
                {
                    this.LogBackstate();
                    break;
                }

                // The mapping is recorded only after verification, so the inner map lists just the
                // children actually copied.
                localOldToNewMap[itemPath] = newPath;

                this.SetNewRequestAndResponse(newRequest, newResponse);
            }

            return true;
        }
    }
}
