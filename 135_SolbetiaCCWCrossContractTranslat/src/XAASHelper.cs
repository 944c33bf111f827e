/*
 * Builds XML selection documents carrying subscription ("xaas") terms, exchanges them with a
 * remote configuration service, and converts the results to ConfigItem lists, JSON, XML or a
 * summary line. GetXAASSelection looks up a part's product model and posts selections to
 * "/xaasselections". It then builds a second request from the returned majorline and, for
 * transaction-based items, calls FixResponse in a bounded loop to add back items the service left
 * unselected. CreateXAASHeaderNode and CreateXAASNode write terms into a header, and ParseXAASType
 * with CreateXAASTerms reads them back. ParseXAASItems turns a response's selected items into
 * ConfigItems, numbering them through a counter the caller passes in.
 */
using BeldeTia;
using BeldeTia.Services;
using Solbetia.Foundation.CCWConfigurator.Generators;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.CiscoCORE.Translator.Implementation.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Solbetia.CCWCrossContractTranslator
{
    /// <summary>
    /// Every member is static and the class keeps no fields, so calls share only the documents,
    /// strings and counters passed to them.
    /// </summary>
    public class XAASHelper
    {
        /// <summary>
        /// Produces a selections document holding the header and one USER select. For example,
        /// productModel "M", sku "S" and Qty 2 give path "M:PRODUCTNAME|S" and quantity "2". With
        /// no terms on xaasInfo the header holds only productmodel and priceid, because
        /// CreateXAASNode returns null and null content is ignored.
        /// </summary>
        public static string GenerateXAASSeletion(XAASInfoType xaasInfo, string productModel, int plID, string sku, int Qty)
        {
            var root = CreateXAASHeaderNode(xaasInfo, productModel, plID);
            var selectionRoot = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                    new XElement("selections",  
                        root,
                        new XElement("select",
                            new XElement("path") { Value = productModel + ":PRODUCTNAME|" + sku},
                            new XElement("quantity") { Value = Qty.ToString() },
                            new XElement("selectiontype") { Value = "USER" }
                        )
                    )
                );

            return selectionRoot.ToString();
        }

        /// <summary>
        /// Results come back only through newRequest and newResponse, the last request sent and its
        /// non-empty reply. Both stay null when the item has no xaas info, the lookups return
        /// nothing, or the second exchange fails.
        /// </summary>
        public static void GetXAASSelection(ConfigSetRequestParam param, 
            ConfigItem xaasRoot,
            bool bUnderBundleRoot,
            IEnumerable<ConfigItem> list,
            int plID,
            TokenBasedCommunicator communicator, ref string newRequest, ref string newResponse)
        {
            // Cleared first so that every early return leaves the caller with nulls and never with
            // stale values.
            newRequest = null;
            newResponse = null;
            if (xaasRoot.XAASInfo == null)
                return;

            string response = null;
            string partName = xaasRoot.PartNumber;
            // Looks up the major line by part number, URL-encoded; only the first productmodel
            // element of the reply is used below.
            communicator.GetResponseEx("", "/search/majorline?name=" + HttpUtility.UrlEncode(partName), "", out response);
            if (string.IsNullOrEmpty(response))
                return;

            var resDoc = XDocument.Parse(response);
            if (resDoc.Descendants("productmodel").FirstOrDefault() is XElement productModelNode)
            {
                string productModel = productModelNode.Value;
                var root = CreateXAASHeaderNode(xaasRoot.XAASInfo, productModel, plID);

                XDocument requestDoc = null;
                // Part-number items, and child items not under a bundle root, get a header-only
                // request with no service call; newResponse stays null.
                if (xaasRoot.ProductType == ProductType.PartNumber || (!bUnderBundleRoot && xaasRoot.ParentID!= 0))
                {
                    requestDoc = new XDocument(
                                new XDeclaration("1.0", "utf-8", "yes"),
                                new XElement("selections", 
                                   root
                                )
                            );
                    newRequest = requestDoc.ToString();
                    newResponse = null;
                    return;
                }

                // Counts the locally built selects; it is assigned only in the non-transaction
                // branch.
                int nRequest2Node = 0;
                if (!string.IsNullOrEmpty(xaasRoot.XAASInfo.Terms?.TransactionReferenceId))
                {
                    CommunicationError err = null;
                    // With a transaction reference, the selections come from the stored
                    // transaction and not from list, and the returned text is parsed as the
                    // request document.
                    var r1 = GetTransactionInfoService.GetConfigsFromTransaction(param, communicator.Token, xaasRoot.XAASInfo.Terms?.TransactionReferenceId, out err);
                    requestDoc = XDocument.Parse(r1);
                }
                else
                {
                    // Root items (ParentID 0) come first, then children; Union also drops items
                    // equal under ConfigItem's default equality. The selection type is chosen in
                    // this order: SYSTEM, then USEREXPAND, then USERDEFAULT, then USER.
                    var sel = list.Where(cur => cur.ParentID == 0)
                       .Union(list.Where(cur => cur.ParentID != 0)).Select(
                           cur => new XElement("select",
                            new XElement("path") { Value = cur.ConfigPath },
                            new XElement("quantity") { Value = cur.Qty.ToString() },
                            new XElement("selectiontype") { Value = cur.IsSystemSelected ? "SYSTEM" : cur.XAASInfo !=null && cur.XAASInfo.IsExpanded ? "USEREXPAND" : cur.XAASInfo !=null && cur.XAASInfo.IsDefaulted ? "USERDEFAULT" : "USER" })
                            ).ToArray();
                    requestDoc = new XDocument(
                           new XDeclaration("1.0", "utf-8", "yes"),
                           new XElement("selections", sel)
                           );
                    nRequest2Node = sel.Count();
                }

                // In both branches the header becomes the first child of selections, ahead of
                // every select.
                requestDoc.Descendants("selections").FirstOrDefault().AddFirst(root);
                string response2 = null;
                communicator.GetResponseEx1("", "/xaasselections", requestDoc.ToString(), false, false, out response2);

                // If the full request gets no reply, it is retried with only the root-level items,
                // typed the same way.
                if(string.IsNullOrEmpty(response2))
                {
                    var selNormalize = list.Where(cur => cur.ParentID == 0).Select(
                           cur => new XElement("select",
                            new XElement("path") { Value = cur.ConfigPath },
                            new XElement("quantity") { Value = cur.Qty.ToString() },
                            new XElement("selectiontype") { Value = cur.IsSystemSelected ? "SYSTEM" : cur.XAASInfo != null && cur.XAASInfo.IsExpanded ? "USEREXPAND" : cur.XAASInfo != null && cur.XAASInfo.IsDefaulted ? "USERDEFAULT" : "USER" })
                            ).ToArray();
                    var requestDocNormalize = new XDocument(
                            new XDeclaration("1.0", "utf-8", "yes"),
                            new XElement("selections", selNormalize)
                            );
                    // root already belongs to requestDoc, so adding it here puts a copy in this
                    // document, as LINQ to XML does for parented elements.
                    requestDocNormalize.Descendants("selections").FirstOrDefault().AddFirst(root);
                    response2 = null;
                    communicator.GetResponseEx1("", "/xaasselections", requestDocNormalize.ToString(), false, false, out response2);
                }


                // No reply to either attempt: both outputs remain null.
                if (string.IsNullOrEmpty(response2))
                    return;

                var resp2Doc = XDocument.Parse(response2);
                if (resp2Doc != null)
                {
                    // Only the first majorline in the reply drives the second request.
                    var item2 = resp2Doc.Descendants("majorline").FirstOrDefault();
                    if (item2 != null)
                    {
                        var request2Doc = new XDocument(
                        new XDeclaration("1.0", "utf-8", "yes"),
                        item2.CreateXAASRequestFromResponse(productModel, plID, requestDoc, false));

                        var request2String = request2Doc.ToString();
                        string resp2 = null;
                        communicator.GetResponseEx1("", "/xaasselections",request2String, false, false, out resp2);
                        // Items the service left unselected are only repaired for
                        // transaction-based flows, and only when the second call answered.
                        if (!string.IsNullOrEmpty(xaasRoot.XAASInfo.Terms?.TransactionReferenceId) && !string.IsNullOrEmpty(resp2))
                        {
                            bool bReturn = false;
                            int missingCount = 0;
                            // The first pass compares the original request against resp2; a true
                            // bReturn means missing items were added and the service replied.
                            FixResponse(communicator, ref newRequest, ref newResponse, requestDoc, request2Doc, resp2, ref bReturn, ref missingCount);
                            if (bReturn)
                            {
                                // FixResponse only ever sets bReturn to true, so it is reset
                                // before each round to detect a pass that found nothing missing.
                                bReturn = false;
                                int j = 0;
                                // Each pass checks the latest newResponse. A pass that finds
                                // nothing missing or gets no reply ends the call and keeps the
                                // previous outputs. On this path nRequest2Node is still 0, so the
                                // bound works out to 3 passes.
                                while (j < Math.Max(3, nRequest2Node))
                                {
                                    int missingCount2 = 0;
                                    FixResponse(communicator, ref newRequest, ref newResponse, requestDoc, request2Doc, newResponse,
                                    ref bReturn, ref missingCount2);
                                    if (!bReturn)
                                        return;
                                    j++;
                                    if (j >= 3 && missingCount2 >= missingCount)
                                        break;
                                    missingCount = missingCount2;
                                }
                                // Returns without the fallback below, keeping whatever the last
                                // successful repair pass stored.
                                return;
                            }
                        }

                        // Reached when no repair applied or the first repair pass found nothing or
                        // got no reply; the plain second exchange becomes the result.
                        if (!string.IsNullOrEmpty(resp2))
                        {
                            newRequest = request2String;
                            newResponse = resp2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds selects in requestDoc whose path names an item in resp2 that exists but is not
        /// selected. It appends a select for each of them to request2Doc, using the item's path
        /// from the response, and posts the result. Only a non-empty reply updates the outputs and
        /// sets bReturn. missingNodeCount reports how many distinct names were missing.
        /// </summary>
        private static void FixResponse(TokenBasedCommunicator communicator, ref string newRequest, ref string newResponse, XDocument requestDoc, XDocument request2Doc, string resp2, ref bool bReturn, ref int missingNodeCount)
        {
            missingNodeCount = 0;
            var resp2Doc = XDocument.Parse(resp2);
            // Selects with no matching response item become null and are dropped. Items grouped by
            // name keep the first item's path, so the dictionary maps name to response path,
            // possibly null. No selections element yields null.
            var missingNodes = requestDoc.Descendants("selections")?.FirstOrDefault()?.Elements("select")?.Select(cur => resp2Doc.Descendants("item").FirstOrDefault(cur1 => cur1.Element("name")?.Value == cur.Element("path").Value)).Where(cur => cur != null && (cur.Element("selected") == null || cur.Element("selected").Value != "true")).GroupBy(cur1 => cur1.Element("name").Value).ToDictionary(cur1 => cur1.Key,
                cur1 => cur1.FirstOrDefault().Element("path")?.Value);
            if (missingNodes != null && missingNodes.Any())
            {
                // The caller uses this distinct-name count to judge whether repeated passes still
                // make progress.
                missingNodeCount = missingNodes.Count();
                var toQuery = request2Doc.Descendants("selections")?.FirstOrDefault();
                // Every original select whose path is missing yields a new select with the
                // response path. Its quantity and selectiontype are copied through the XElement
                // copy constructor.
                var lst = requestDoc.Descendants("selections").FirstOrDefault()?.Elements("select").Where(cur => missingNodes.ContainsKey(cur.Element("path").Value)).Select(cur => new XElement("select", new XElement("path") { Value = missingNodes[cur.Element("path").Value] }, new XElement(cur.Element("quantity")), new XElement(cur.Element("selectiontype")))).ToArray();
                // request2Doc is changed in place, so additions build up across repeated passes on
                // the same document.
                toQuery.Add(lst);
                string request3 = request2Doc.ToString();
                string resp3 = null;
                communicator.GetResponseEx1("", "/xaasselections", request3, false, false, out resp3);
                if (!string.IsNullOrEmpty(resp3))
                {
                    newRequest = request3;
                    newResponse = resp3;
                    bReturn = true;
                }
            }
        }

        /// <summary>
        /// Null or empty gives 0, and so does text that fails to convert or exceeds Int32, because
        /// the exception is swallowed: "12" gives 12, "abc" gives 0.
        /// </summary>
        private static int ParseInt(string val)
        {
            if (string.IsNullOrEmpty(val))
                return 0;
            try
            {
                return Convert.ToInt32(val);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Parses with en-US rules, so numeric dates are read month first, matching the MM/dd/yyyy
        /// text CreateXAASNode writes. Null or unparseable input gives null.
        /// </summary>
        private static DateTime? ParseDateTime(string val)
        {
            var cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

            System.Globalization.DateTimeStyles styles = System.Globalization.DateTimeStyles.None;

            var dst = new DateTime();
            if (val != null && DateTime.TryParse(val, cultureInfo, styles, out dst))
            {
                return dst;
            }

            return null;
        }

        /// <summary>
        /// Header order is productmodel, priceid, then the xaasterms element when terms exist.
        /// </summary>
        public static XElement CreateXAASHeaderNode(XAASInfoType xaasInfoType, String productModel, int plID)
        {
            return new XElement("header",
                new XElement("productmodel")
                {
                    Value = productModel
                },
                new XElement("priceid")
                {
                    Value = plID.ToString()
                },
                CreateXAASNode(xaasInfoType)
            );
        }

        /// <summary>
        /// Returns null when the info or its Terms is missing. Only billingModel is placed in the
        /// "urn:q4fy15" namespace, and a null or empty billing model is written as an empty
        /// attribute. servicetocountry, startdate and enddate are added only when they have values,
        /// with dates in invariant MM/dd/yyyy.
        /// </summary>
        public static XElement CreateXAASNode(XAASInfoType xaasInfoType)
        {
            if (xaasInfoType?.Terms == null)
                return null;
            XNamespace ns = "urn:q4fy15";
            var xaasterms = new XElement("xaasterms");
                if(!string.IsNullOrEmpty(xaasInfoType.ServiceToCountry))
                {
                xaasterms.Add(new XElement("servicetocountry", new XAttribute("name", xaasInfoType.ServiceToCountry)));
                }
                xaasterms.Add(new XElement("terms",
                    new XElement("prepay", new XAttribute("selected", xaasInfoType.Terms.PrePay.ToString())),
                    new XElement("initial", new XAttribute("selected", xaasInfoType.Terms.InitialTerm.ToString())),
                    new XElement("renewal", new XAttribute("selected", xaasInfoType.Terms.AutoRenewalTerm.ToString())),
                    new XElement(ns + "billingModel", new XAttribute("selected", string.IsNullOrEmpty(xaasInfoType.Terms.BillingModel) ? "" : xaasInfoType.Terms.BillingModel))));
            if (xaasInfoType.Terms.RequestedStartDate.HasValue)
                xaasterms.Add(new XElement("startdate", new XAttribute("requested", xaasInfoType.Terms.RequestedStartDate.Value.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture))));
            if (xaasInfoType.Terms.RequestedEndDate.HasValue)
                xaasterms.Add(new XElement("enddate", new XAttribute("requested", xaasInfoType.Terms.RequestedEndDate.Value.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture))));
            return xaasterms;
        }
        /// <summary>
        /// Reverses CreateXAASNode: absent numeric attributes become 0 through ParseInt, and absent
        /// or unparseable dates become null. billingModel is read in the same namespace it is
        /// written in. Returns null without a terms child.
        /// </summary>
        private static XAASTerms CreateXAASTerms(XElement xaasTerms)
        {
            if (xaasTerms?.Element("terms") == null)
                return null;
            XNamespace ns = "urn:q4fy15";
            return new XAASTerms()
            {
                PrePay = ParseInt(xaasTerms?.Element("terms")?.Element("prepay")?.Attribute("selected")?.Value),
                InitialTerm = ParseInt(xaasTerms?.Element("terms")?.Element("initial")?.Attribute("selected")?.Value),
                AutoRenewalTerm = ParseInt(xaasTerms?.Element("terms")?.Element("renewal")?.Attribute("selected")?.Value),
                BillingModel = xaasTerms?.Element("terms")?.Element(ns +"billingModel")?.Attribute("selected")?.Value,
                RequestedStartDate = ParseDateTime(xaasTerms?.Element("startdate")?.Attribute("requested")?.Value),
                RequestedEndDate = ParseDateTime(xaasTerms?.Element("enddate")?.Attribute("requested")?.Value)
            };
        }

        /// <summary>
        /// An element whose parent is "question" yields only the IsQuestion flag. Otherwise the
        /// terms are read from the element itself when it is xaasterms, or else from its xaasterms
        /// child in "urn:q1fy16". chargeType and unitOfMeasure come from the parent, and ActionTag
        /// is read only for a root item. The flags are true only for the exact text "true".
        /// </summary>
        public static XAASInfoType ParseXAASType(XElement element, bool bIsRoot)
        {
            XNamespace ns1 = "urn:q1fy16";
            XNamespace ns = "urn:q4fy15";
            if(element.Parent !=null && element.Parent.Name == "question")
                return new XAASInfoType() { IsQuestion = true} ;
            var xaasRoot = element.Name?.LocalName == "xaasterms" ? element : element.Element(ns1 + "xaasterms");
            return new XAASInfoType()
            {
                ServiceToCountry = xaasRoot?.Element("servicetocountry")?.Attribute("name")?.Value,
                Terms = CreateXAASTerms(xaasRoot),
                AdditionalItemInfo = element.Element("additionaliteminfo")?.Value,
                ChargeType = element.Parent?.Element("chargeType")?.Value,
                UnitOfMeasurement = element.Parent?.Element("unitOfMeasure")?.Value,
                ServStartDate =element.XPathSelectElement("set/PricingLineBean/servStartDate")?.Value,
                ServDuration = element.XPathSelectElement("set/PricingLineBean/servDuration")?.Value,
                ActionTag = bIsRoot ? element.XPathSelectElement("set/PricingLineBean/actionTag")?.Value : null,
                IsExpanded = element.Element("expanded")?.Value == "true",
                IsDefaulted = element.Element("defaulted")?.Value == "true",
                UsageQuantity = ParseInt(element.Element("usagequantity")?.Value)
            };
        }
        /// <summary>
        /// Uses the first majorline, or else the first item, or returns null when neither exists.
        /// Every element at or below it whose selected is "true" yields zero to two ConfigItems.
        /// lineNumberCount comes back advanced past the last id assigned.
        /// </summary>
        public static IEnumerable<ConfigItem> ParseXAASItems(XDocument doc, ref int lineNumberCount)
        {
            string productModel = doc.Descendants("header").FirstOrDefault()?.Element("productmodel")?.Value;
            // on response majorline
            if (!(doc.Descendants("majorline").FirstOrDefault() is XElement item))
            {
                if ((item = doc.Descendants("item").FirstOrDefault()) == null)
                    return null;
                productModel = item?.Element("productmodel")?.Value;
            }
            // ref parameters cannot be captured by a lambda, so local copies are used. ToArray
            // forces the lazy SelectMany to run before count is written back.
            int count = lineNumberCount;
            int? parentId = null;
            var items = 
                    item.DescendantsAndSelf().Where(cur => cur.Element("selected")?.Value == "true").SelectMany(cur => CreateXAASNodes(cur, productModel, ref count, ref parentId)).ToArray();
            lineNumberCount = count;
            return items;
        }

        /// <summary>
        /// A user quantity yields a PartNumber item whose path is its name. A system quantity
        /// yields an Included item using the response path. An element with both consumes two ids.
        /// Only the first user item sets parentId. For example, count 5 with userQuantity 1 and
        /// systemQuantity 2 gives ids 5 and 6, the second with ParentID 5, and count ends at 7.
        /// </summary>
        private static IEnumerable<ConfigItem> CreateXAASNodes(XElement cur, string productModel, ref int count, ref int? parentId)
        {
            var usrQuantity = ParseInt(cur.Element("userQuantity")?.Value);
            var systemQuantity = ParseInt(cur.Element("systemQuantity")?.Value);
            var ret = new List<ConfigItem>();
            // user selection
            if (usrQuantity > 0)
            {
                var configItem = new ConfigItem()
                {
                    PartNumber = cur.Element("name")?.Value,
                    ConfigPath = cur.Element("name")?.Value,
                    Qty = usrQuantity,
                    curID = count,
                    ParentID = parentId != null ? parentId.Value : 0,
                    XAASInfo = ParseXAASType(cur, parentId==null),
                    ProductType = ProductType.PartNumber,
                    Description = cur.Element("description")?.Value
                };
                ret.Add(configItem);
                if (parentId == null)
                    parentId = count;
                count++;
            }
            if (systemQuantity > 0)
            {
                ret.Add(new ConfigItem()
                {
                    PartNumber = cur.Element("name")?.Value,
                    ConfigPath = cur.Element("path")?.Value,
                    Qty = systemQuantity,
                    curID = count,
                    ParentID = parentId != null ? parentId.Value : 0,
                    XAASInfo = ParseXAASType(cur, parentId == null),
                    IsSystemSelected = true,
                    ProductType = ProductType.Included,
                    Description = cur.Element("description")?.Value
                });
                count++;
            }
            return ret;
        }

        /// <summary>
        /// Converts the first selections element, or failing that the first xaasterms element, to
        /// JSON; with neither it returns null.
        /// </summary>
        public static string GetRequestJSON(string request)
        {
            var doc = XDocument.Parse(request);
            if (!(doc.Descendants("selections").FirstOrDefault() is XElement selectionsElement))
            {
                if (!(doc.Descendants("xaasterms").FirstOrDefault() is XElement xaasTermsElement))
                    return null;
                selectionsElement = xaasTermsElement;
            }
            return JSONHeleper.ToJson(EnvelopStateGenerator.ProceedSelections(selectionsElement));
        }

        /// <summary>
        /// Terms are taken from the header's XAASItems, or else the top-level ones; without Terms
        /// or Startdate the result is null. For example, Initial 36, AutoRenewal 12 and billing
        /// model X give "Initial Term -36 Months | Auto Renewal Term -12 Months | Billing Model -
        /// X". The start date is appended only when it is non-empty.
        /// </summary>
        public static string GerReportInfo(string request)
        {
            var cORESelections = JSONHeleper.Deserialise<CORESelections>(request);
            if (cORESelections == null)
                return null;
            var xaasTerms = cORESelections?.Header?.XAASItems ?? cORESelections?.XAASItems;
            if (xaasTerms?.Terms == null || xaasTerms?.Startdate == null)
                return null;
            var ret =  $"Initial Term -{xaasTerms.Terms.Initial} Months | Auto Renewal Term -{xaasTerms.Terms.AutoRenewal} Months | Billing Model - {xaasTerms.Terms.BillingModel}";
            if (!string.IsNullOrEmpty(xaasTerms.Startdate.Requested))
                ret += $" | Requested Start Date -{xaasTerms.Startdate.Requested}";
            return ret;
        }

        /// <summary>
        /// Rebuilds the XML from the deserialised selections. A non-zero priceListId and a
        /// non-empty serviceToCountry override the existing header values. Nodes that are absent
        /// are not created.
        /// </summary>
        public static string RestoreXMLFromJSON(string request, int priceListId, string serviceToCountry)
        {
            var cORESelections = JSONHeleper.Deserialise<CORESelections>(request);
            if (cORESelections == null)
                return null;

            var request2Doc =
                        new XDocument(
                        new XDeclaration("1.0", "utf-8", "yes"),
                        EnvelopStateGenerator.CreateSelections(cORESelections));

            if (priceListId != 0)
            {
                var priceIDNode = request2Doc.Descendants("header")?.FirstOrDefault()?.Element("priceid");
                if (priceIDNode != null)
                    priceIDNode.Value = priceListId.ToString();
            }
            if(!string.IsNullOrEmpty(serviceToCountry))
            {
                var servicetocountry = request2Doc.Descendants("header")?.FirstOrDefault()?.Element("xaasterms")?.Element("servicetocountry");
                if(servicetocountry !=null)
                {
                    servicetocountry.SetAttributeValue("name", serviceToCountry);
                }
            }
            return request2Doc.ToString();
        }
    }
}
