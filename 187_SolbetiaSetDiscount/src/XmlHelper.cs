/*
 * Converts the plugin's xml into a DiscountItemList tree and back. ConvertToList first reads the
 * project name and the four project-level discounts from the body's node list and keeps them in
 * ProjectName and ProjectDiscounts for the caller to read afterwards. It then walks the BOM
 * elements recursively, turning each element with a catalog number into a DiscountItem nested
 * under the nearest ancestor item. In Instance scope mode, repeated catalog numbers are merged
 * into the item found for that number, and each repeat is recorded in a caller-supplied Hashtable.
 * ConvertToXml flattens the tree, re-inserting those repeats next to the item whose instance name
 * they share, and writes one node per entry under a root that carries the project discounts. Parse
 * failures are caught and reported through the error message and a false return.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections;
using JalreTix;
using JalreTix.interfaces;

namespace Solbetia.SetDiscount
{
    /// <summary>
    ///     Convert XML to/from list
    /// </summary>
    public class XmlHelper : IXmlHelper
    {
        private ILogger _logger;

        /// <summary>
        ///     Represent the project name
        /// </summary>
        public string ProjectName { get; internal set; }

        /// <summary>
        ///     Represent the project level discounts
        /// </summary>
        public DiscountInfo ProjectDiscounts { get; set; }

        /// <summary>
        ///     Represents the Logger
        /// </summary>
        public virtual ILogger Logger
        {
            get
            {
                // An assigned logger wins; otherwise the shared default logger is returned, so
                // assigning null restores it.
                if (_logger != null)
                {
                    return _logger;
                }

                return ElterixLogger.Instance.DefaultLogger;
            }
            set
            {
                _logger = value;
            }
        }

        /// <summary>
        ///     Converts Xml into Items List
        /// </summary>
        /// <param name="pXml"></param>
        ///     the xml representation for BOM or CTL
        /// <param name="pScopeMode"></param>
        ///     represent the creation mode for items list
        /// <param name="pList"></param>
        ///     Output parameter : will contain the items list
        /// <param name="pErrMsg"></param>
        ///     Output parameter : will contain the error message in case of failure
        /// <returns>is Succeeded</returns>
        public bool ConvertToList(string pXml, ScopeMode pScopeMode, DiscountItemList pList, ref string pErrMsg, Hashtable pDuplicatedItems = null)
        {   
            // get project name
            if (!GetXmlInfo(pXml, ref pErrMsg))
            {
                return false;
            }

            // Reached only after GetXmlInfo has set ProjectName and ProjectDiscounts, which
            // SetDiscountModel.Init reads once this returns. If list creation fails here, those
            // properties keep the values already read.
            if (!CreateList(pXml, pScopeMode, pList, ref pErrMsg, pDuplicatedItems))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Reads the project name and the project level discounts from the xml
        /// </summary>
        /// <param name="pXml"></param>
        ///     the xml representation for BOM or CTL
        /// <param name="pErrMsg"></param>
        ///     Output parameter : will contain the error message in case of failure
        /// <returns>is Succeeded</returns>
        public bool GetXmlInfo(string pXml, ref string pErrMsg)
        {
            // A null or empty string fails before parsing, with the same message as a parse
            // failure.
            if (string.IsNullOrEmpty(pXml))
            {
                pErrMsg = Resource.IDS_XML_GLOBAL_ATTRIBUTES_ERROR;
                return false;
            }

            Logger.WriteDebug(Resource.IDS_XML_GLOBAL_ATTRIBUTES);

            try
            {
                // Missing attributes cast to null strings instead of throwing. Malformed xml makes
                // XDocument.Parse throw, and the catch below turns that into the error message.
                var infoList = from node in XDocument.Parse(pXml).Descendants(Const.XML_BODY_TAG).Descendants(Const.XML_NODELIST_ATTR)
                               select new
                               {
                                   projName = (string)node.Attribute(Const.XML_PROJECT_NAME_ATTR),
                                   projHardwareDiscount = (string)node.Attribute(Const.XML_PROJECT_HARDWARE_DISCOUNT_ATTR),
                                   projSoftwareDiscount = (string)node.Attribute(Const.XML_PROJECT_SOFTWARE_ATTR),
                                   projServicesDiscount = (string)node.Attribute(Const.XML_PROJECT_SERVICES_DISCOUNT_ATTR),
                                   projSubscriptionsDiscount = (string)node.Attribute(Const.XML_PROJECT_SUBSCRIPTIONS_DISCOUNT_ATTR)
                               };

                // Finding no node list is treated like a parse error by throwing into the catch.
                if ((infoList == null) || (infoList.ToList().Count == 0))
                {
                    throw new Exception();
                }

                // When there are several node lists, each pass overwrites the previous one, so the
                // last one in document order wins.
                foreach (var info in infoList)
                {
                    ProjectName = info.projName;
                    ProjectDiscounts = new DiscountInfo();

                    // float.TryParse sets val to 0 when the text is missing or not a number, so an
                    // absent or unreadable project discount becomes 0: "abc" gives 0 and "15"
                    // gives 15. The range is not checked here; SetDiscountModel.Init checks it
                    // afterwards with IsValidDiscounts.
                    float val = 0;
                    float.TryParse(info.projHardwareDiscount, out val);
                    ProjectDiscounts.HardwareDiscount = val;

                    val = 0;
                    float.TryParse(info.projSoftwareDiscount, out val);
                    ProjectDiscounts.SoftwareDiscount = val;

                    val = 0;
                    float.TryParse(info.projServicesDiscount, out val);
                    ProjectDiscounts.ServiceDiscount = val;

                    val = 0;
                    float.TryParse(info.projSubscriptionsDiscount, out val);
                    ProjectDiscounts.SubscriptionDiscount = val;
                }
            }
            catch
            {
                pErrMsg = Resource.IDS_XML_GLOBAL_ATTRIBUTES_ERROR;
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Convert the DiscountItem List into Xml 
        /// </summary>
        /// <param name="pList"></param>
        /// <param name="pXml"></param>
        /// <param name="pErrMsg"></param>
        /// <param name="pDuplicatedItems"></param>
        /// <returns></returns>
        public bool ConvertToXml(DiscountItemList pList, DiscountInfo pProjectDiscount, ref string pXml, ref string pErrMsg, Hashtable pDuplicatedItems = null)
        {
            // A null list is rejected with false; any other list returns true once the xml string
            // is built.
            if (pList == null)
            {
                pErrMsg = Resource.IDS_DATA_CONVERT_ERROR;
                return false;
            }

            Logger.WriteDebug(Resource.IDS_XML_CONVERT);

            // During flattening, the recorded duplicates are inserted, and their discounts are
            // overwritten with the specific discount of the item they match.
            var itemsList = new DiscountItemList();

            CreateFlatList(pList, itemsList, pDuplicatedItems);

            pXml = CreateXmlNodeInternal(itemsList, pProjectDiscount);

            return true;
        }

        /// <summary>
        ///     Extract Xml nodes, their attributes and attributes values and parse to the list
        /// </summary>
        /// <param name="pXml"></param>
        ///     the xml representation for BOM or CTL
        /// <param name="pScopeMode"></param>
        ///     represent the creation mode for items list
        /// <param name="pList"></param>
        ///     Output parameter : will contain the items list
        /// <param name="pErrMsg"></param>
        ///     Output parameter : will contain the error message in case of failure
        /// <param name="pDuplicatedItems"></param>
        /// <returns>is Succeeded</returns>
        internal bool CreateList(string pXml, ScopeMode pScopeMode, DiscountItemList pList, ref string pErrMsg, Hashtable pDuplicatedItems = null)
        {
            // Raised by any Instance-mode merge in which the repeated catalog number carries a
            // different specific discount. It is checked once after the whole walk, so the warning
            // appears at most once per call.
            var bDuplicatedItemsOtherDiscounts = false;

            if ((string.IsNullOrEmpty(pXml)) || (pList == null))
            {
                pErrMsg = Resource.IDS_XML_CREATE_ITEMS_LIST_ERROR;
                return false;
            }

            Logger.WriteDebug(Resource.IDS_XML_CREATE_ITEMS_LIST);

            try
            {
                // Keeps only the direct children of body elements whose type attribute equals the
                // BOM tag. The children of these elements, not the elements themselves, are the
                // roots handed to CreateListInternal, each with no parent item.
                var nodeList =  from xml in XDocument.Parse(pXml).Descendants(Const.XML_BODY_TAG).Elements() where (string)xml.Attribute(Const.XML_TYPE_TAG) == Const.XML_TAG_BOM select xml;

                // An xml with no such element fails the same way as malformed xml.
                if ((nodeList == null) || (nodeList.ToList().Count == 0))
                {
                    throw new Exception();
                }

                foreach (var element in nodeList.Elements())
                {
                    CreateListInternal(element, pScopeMode, pList, ref bDuplicatedItemsOtherDiscounts, null, pDuplicatedItems);
                }
            }
            catch
            {
                // Lands here on any exception from parsing or from the recursive walk, including
                // Hashtable.Add meeting an ID that is already a key. Items added to pList before
                // the failure stay in it.
                pErrMsg = Resource.IDS_XML_CREATE_ITEMS_LIST_ERROR;
                return false;
            }

            if (bDuplicatedItemsOtherDiscounts)
            {
                // A modal warning box is shown after a successful walk when merging found
                // differing discounts; the list is still returned as built.
                MessageBox.Show(Resource.IDS_XML_DUPLICATED_DISCOUNTS_MESSAGE, Resource.IDS_XML_SET_DISCOUNT_LABEL, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return true;
        }

        /// <summary>
        ///     Internal implementation for items list creation
        /// </summary>
        /// <param name="pElement"></param>
        ///     represent the node
        /// <param name="pScopeMode"></param>
        ///     represent the creation mode for items list
        /// <param name="pList"></param>
        ///     Output parameter : will contain the items list
        /// <param name="pItem"></param>
        /// <param name="pDuplicatedItems"></param>
        internal void CreateListInternal(XElement pElement, ScopeMode pScopeMode, DiscountItemList pList, ref bool bDuplicatedItemsOtherDiscounts, DiscountItem pItem = null, Hashtable pDuplicatedItems = null)
        {
            // Only the catalog number attribute decides whether an element becomes an item; the
            // group and header attributes decide whether its children are walked.
            var catNumAttr = pElement.Attribute(Const.XML_CATALOG_NUM_ATTR);
            var inGroupDataAttr = pElement.Attribute(Const.XML_GROUP_TAG);
            var grpHeaderAttr = pElement.Attribute(Const.XML_HEADER_ATTR);
            var drawingAttr = pElement.Attribute(Const.XML_DRAWING_ATTR);

            if (catNumAttr != null)
            {
                var catNum = catNumAttr.Value.ToString();

                // skip any element has no catalog number or name
                var item = CreateItem(pElement);
                DiscountItem foundItem = null;

                // if the catalog number is exist, update the owner drawing (it contains a list of drawings)
                if (pScopeMode == ScopeMode.Instance && pList.Find(catNum, ref foundItem))
                {
                    // The repeat is folded into the existing item: its drawing names, quantity and
                    // custom group are added there, and no new item is created for it.
                    foundItem.UpdateMapDrawingToQty(item.DrawingNames, item.Quantity);
                    foundItem.UpdateMapDrawingToCustomGroup(item.DrawingNames, item.CustomGroup);
                    foundItem.SetItemQuantity(item.Quantity);

                    // The repeat's custom group is added only when the found item does not already
                    // have it.
                    if (!foundItem.IsCustomGroupExist(item.CustomGroup))
                    {
                        foundItem.SetItemCustomGroup(item.CustomGroup, true);
                    }

                    if (drawingAttr != null)
                    {
                        foundItem.UpdateDrawingList(drawingAttr.Value.ToString());
                    }

                    // When the repeat carries a different specific discount, the merged item's
                    // discount is set to DISCOUNT_NULL, the item is marked unmodified and null,
                    // and the warning flag is raised for CreateList. Equal discounts leave the
                    // item untouched.
                    if (foundItem.SpecificDiscount != item.SpecificDiscount)
                    {
                        bDuplicatedItemsOtherDiscounts = true;

                        foundItem.SetDiscount(Const.DISCOUNT_NULL, true, false);
                        foundItem.IsModified = false;
                        foundItem.IsNull = true;
                    }

                    if (pDuplicatedItems != null)
                    {
                        // The repeat is stored under its own ID so that CreateFlatList can write
                        // it back out next to the merged item. Hashtable.Add throws on an ID
                        // already present, which CreateList's catch reports as a failure.
                        pDuplicatedItems.Add(item.ID, item);
                    }
                }
                else
                {
                    // Reached for every element in Sequence mode, because the lookup is skipped
                    // there, and for first occurrences in Instance mode.
                    if (drawingAttr != null)
                    {
                        item.UpdateDrawingList(drawingAttr.Value.ToString());
                    }
    
                    // A new item nests under the nearest ancestor element that produced an item,
                    // or goes to the top level of the list when there is none.
                    if (pItem != null)
                    {
                        pItem.Add(item);
                    }
                    else
                    {
                        pList.Add(item, false);
                    }

                    // The new item becomes the parent for this element's children. A merged
                    // element leaves pItem as passed in, so its children attach to that parent
                    // rather than to the found item. An element without a catalog number also
                    // leaves pItem unchanged, so its children skip it.
                    pItem = item;
                }
            }

            // Both attributes must be present and equal XML_GROUP_INCLUDED_ATTR after trimming and
            // lowercasing. Such an element is still handled above, but its children are not
            // walked.
            var includeElement = (inGroupDataAttr != null) && (inGroupDataAttr.Value.ToString().Trim().ToLower().Equals(Const.XML_GROUP_INCLUDED_ATTR)) && (grpHeaderAttr != null) && (grpHeaderAttr.Value.ToString().Trim().ToLower().Equals(Const.XML_GROUP_INCLUDED_ATTR));

            // Leaf elements and included group headers end the recursion here; the block that
            // follows runs for every other element.
            if (!pElement.HasElements | includeElement) return;
            {
                foreach (var node in pElement.Elements())
                {
                    CreateListInternal(node, pScopeMode, pList, ref bDuplicatedItemsOtherDiscounts, pItem, pDuplicatedItems);
                }
            }
        }

        /// <summary>
        ///     Create the Item with attributes from Node
        /// </summary>
        /// <param name="pNode"></param>
        ///     the element from xml
        /// <returns>DiscountItem</returns>
        internal DiscountItem CreateItem(XElement pNode)
        {
            Logger.WriteDebug(Resource.IDS_XML_CREATE_ITEM);

            // Absent attributes keep these defaults: empty strings, discount 0, no use of the
            // project discount, and quantity 1.
            var catalogNumber = "";
            var vendorName = "";
            var price = "";
            var category = "";
            var group = "";
            var currency = "";
            var exchangeRate = "";
            var drawingList = "";
            var groupData = "";
            float discount = 0;
            var useProjectDiscount = false;
            var quantity = 1;
            var setDiscountIndex = "";

            foreach (var attribute in pNode.Attributes())
            {
                var attributeValue = attribute.Value;
                var attributeName = attribute.Name.ToString();

                // Either the catalog number or the model name attribute fills catalogNumber; when
                // both are present, the one later in attribute order wins.
                if (attributeName.Equals(Const.XML_CATALOG_NUM_ATTR) || attributeName.Equals(Const.XML_MODEL_NAME_ATTR))
                {
                    catalogNumber = attributeValue;
                }
                else if (attributeName.Equals(Const.XML_VENDOR_NAME_ATTR))
                {
                    vendorName = attributeValue;
                }
                else if (attributeName.Equals(Const.XML_UNIT_PRICE_ATTR))
                {
                    price = attributeValue;
                }
                else if (attributeName.Equals(Const.XML_CATEGORY_ATTR))
                {
                    category = attributeValue;
                }
                else if (attributeName.Equals(Const.XML_DISCOUNT_ATTR))
                {
                    float val = 0;
                    // An unreadable discount keeps 0 instead of failing the element.
                    if (float.TryParse(attributeValue, out val))
                    {
                        discount = val;
                    }
                }
                else if (attributeName.Equals(Const.XML_USE_PROJECT_DISCOUNT_ATTR))
                {
                    // Counts as true only for a value equal to USE_PROJECT_DISCOUNT_DEFAULT_VALUE
                    // after lowercasing and trimming; anything else is false.
                    useProjectDiscount = attributeValue.ToLower().Trim().Equals(Const.USE_PROJECT_DISCOUNT_DEFAULT_VALUE);
                }
                else if (attributeName.Equals(Const.XML_QUANTITY_ATTR))
                {
                    // Quantity is set to 1 before parsing, so an unreadable value keeps 1 even
                    // though TryParse leaves val at 0. A parsed value is truncated toward zero by
                    // the int cast, so 2.7 becomes 2.
                    float val = 1;
                    quantity = (int) val;

                    if (float.TryParse(attributeValue, out val))
                    {
                        quantity = (int) val;
                    }
                }
                else if (attributeName.Equals(Const.XML_CUSTOM_GROUP_ATTR))
                {
                    group = attributeValue;
                }
                else if (attributeName.Equals(Const.XML_CURRENCY_ATTR))
                {
                    currency = attributeValue;
                }
                else if (attributeName.Equals(Const.XML_EXCHANGE_RATE_ATTR))
                {
                    exchangeRate = attributeValue;
                }
                else if (attributeName.Equals(Const.XML_DRAWING_ATTR))
                {
                    drawingList = attributeValue;
                }
                else if (attributeName.Equals(Const.XML_GROUP_TAG))
                {
                    groupData = attributeValue;
                }
                else if (attributeName.Equals(Const.SET_DISCOUNT_INDEX_ATTR))
                {
                    setDiscountIndex = attributeValue;
                }
            }

            var item = new DiscountItem(catalogNumber, vendorName, quantity, setDiscountIndex, groupData, category, price, currency, exchangeRate, drawingList, discount, useProjectDiscount);

            // The custom group is also stored in MapDrawingToCustomGroup under the item's
            // DrawingNames, which is what Instance-mode merges later add to.
            item.SetItemCustomGroup(group, false);
            item.MapDrawingToCustomGroup[item.DrawingNames] = group;

            return item;
        }

        /// <summary>
        /// Convert the list to a 2D list
        /// </summary>
        /// <param name="pList"></param>
        /// <param name="pFlatList"></param>
        /// <param name="pDuplicatedItems"></param>
        internal void CreateFlatList(DiscountItemList pList, DiscountItemList pFlatList, Hashtable pDuplicatedItems = null)
        {
            // Depth first: an item's children are added to the flat list before the item itself,
            // so a parent P with a child C yields C's entries, then P's.
            foreach (var item in pList.Items)
            {
                if (item.HasChildren)
                {
                    CreateFlatList(item.Children, pFlatList, pDuplicatedItems);
                }

                // Each item is first added with true. Then each duplicate that shares its
                // InstanceName takes the item's specific discount and is also added with true.
                // Only when no duplicate matched is the item added again, with false. For example,
                // an item with two recorded duplicates gives three adds with true; an item with
                // none gives one add with true and one with false.
                pFlatList.Add(item, true);

                var taken = false;
                if (pDuplicatedItems != null)
                {
                    // Hashtable enumeration order is unspecified, so the duplicates of one item
                    // may be added in any order. The whole table is scanned for every item.
                    foreach (DiscountItem dupItem in pDuplicatedItems.Values)
                    {
                        if (dupItem.InstanceName.Equals(item.InstanceName))
                        {
                            dupItem.SetDiscount(item.SpecificDiscount, true, false);
                            pFlatList.Add(dupItem, true);
                            taken = true;
                        }
                    }
                }

                if (!taken)
                {
                    pFlatList.Add(item, false);
                }
            }
        }

        /// <summary>
        /// Internal implementation of converting the DiscountItemList to Xml based on Instance Name Index
        /// </summary>
        /// <param name="pList"></param>
        /// <param name="pProjDiscount"></param>
        /// <returns></returns>
        internal string CreateXmlNodeInternal(DiscountItemList pList, DiscountInfo pProjDiscount)
        {
            // The root carries the four project discounts as attributes. Each flat-list entry
            // becomes one node holding its instance name as the catalog number, its ID as the
            // set-discount index, and its actual discount. "Yes" is written only when the item
            // uses the project discount and its specific discount prints the same as the project
            // discount for its category: 10 against 10 gives Yes, and 10 against 12 gives No.
            var output = new XElement(Const.XML_DISCOUNTS_ATTR,
                                      new XAttribute(Const.XML_PROJECT_HARDWARE_DISCOUNT_ATTR, pProjDiscount.HardwareDiscount),
                                      new XAttribute(Const.XML_PROJECT_SOFTWARE_ATTR, pProjDiscount.SoftwareDiscount),
                                      new XAttribute(Const.XML_PROJECT_SERVICES_DISCOUNT_ATTR, pProjDiscount.ServiceDiscount),
                                      new XAttribute(Const.XML_PROJECT_SUBSCRIPTIONS_DISCOUNT_ATTR, pProjDiscount.SubscriptionDiscount),
                                      from item in pList.Items
                                      select new XElement(Const.XML_NODE,
                                                          new XAttribute(Const.XML_CATALOG_NUM_ATTR, item.InstanceName),
                                                          new XAttribute(Const.SET_DISCOUNT_INDEX_ATTR, item.ID),
                                                          new XAttribute(Const.XML_DISCOUNT_ATTR, item.ActualDiscount.ToString()),
                                                          new XAttribute(Const.XML_USE_PROJECT_DISCOUNT_ATTR, (item.UseProjectDiscount && item.SpecificDiscount.ToString().Equals(ProjectDiscountOf(item, pProjDiscount).ToString())) ? "Yes" : "No")));
                                    

            // XElement.ToString returns indented xml for the root element, without an xml
            // declaration.
            return output.ToString();
        }

        /// <summary>
        /// The project discount for the item's kind, picked by its category as DiscountItem.SetDiscount picks it
        /// </summary>
        private float ProjectDiscountOf(DiscountItem pItem, DiscountInfo pProjDiscount)
        {
            // The category is lowercased and trimmed before comparison, so the constants are
            // matched in that form.
            string str = pItem.Category.ToLower().Trim();

            // Checks run in this order: software (two exact values), service (exact value),
            // subscription (prefix, so any category starting with it counts), and hardware for
            // everything else.
            if (str.Equals(Const.SOFTWARE_ITEM) || str.Equals(Const.SOFTWARE_CATEGORY))
            {
                return pProjDiscount.SoftwareDiscount;
            }
            if (str.Equals(Const.SERVICE_ITEM))
            {
                return pProjDiscount.ServiceDiscount;
            }
            if (str.StartsWith(Const.SUBSCRIPTION_CATEGORY))
            {
                return pProjDiscount.SubscriptionDiscount;
            }
            return pProjDiscount.HardwareDiscount;
        }
    }
}
