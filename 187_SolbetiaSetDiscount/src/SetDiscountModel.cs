using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml;
using JalreTix;
using System.Windows.Forms;

namespace Solbetia.SetDiscount
{
    /// <summary>
    ///     An interface to identify the functionalities which are work on the xml file (validate, parse, create,...etc).
    /// </summary>
    public interface IXmlValidator
    {
        /// <summary>
        ///     Check if the xml is valid and return the result with the error message
        /// </summary>
        /// <param name="xml"></param>
        ///         The xml string which is needed to be validated 
        /// <param name="errMsg"></param>
        ///         Output parameter, in case of failure show the error message
        /// <returns>True if succeed otherwise False</returns>
        bool Validate(string xml, ref string errMsg);

        /// <summary>
        ///     Value is True if the xml was completely validated otherwise False
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        ///     Check if the discount item is valid
        /// </summary>
        /// <param name="pDiscount">Represent Discount Item</param>
        /// <param name="pErrMsg"></param>
        /// <returns>True if all discounts are valid otherwise False</returns>
        bool IsValidDiscounts(DiscountInfo pDiscount, ref string pErrMsg);

        /// <summary>
        /// Validate discount value
        /// </summary>
        /// <param name="pDiscount"></param>
        /// <param name="pErrMsg"></param>
        /// <returns></returns>
        bool IsValidDiscounts(float pDiscount, ref string pErrMsg);
    }

    /// <summary>
    ///     An interface to hold functionalities which are responsible to convert xml
    ///     from/to the list
    /// </summary>
    public interface IXmlHelper
    {
        /// <summary>
        ///     Transfer xml to the list
        /// </summary>
        /// <param name="xml">The xml we are going to convert in the list</param>
        /// <param name="scopeMode">List Creation Type (it could be Instance mode or Sequence mode)</param>
        /// <param name="list">DiscountItem</param>
        /// <param name="errMsg"></param>
        /// <returns>True if the conversion succeeded otherwise False</returns>
        bool ConvertToList(string xml, ScopeMode scopeMode, DiscountItemList list, ref string errMsg, Hashtable pDuplicatedItems);

        /// <summary>
        ///     Transfer the list to the xml
        /// </summary>
        /// <param name="list">DiscountItemList</param>
        /// <param name="xml">Out parameter contains the xml representation of the list</param>
        /// <param name="errMsg">error message in case of failure</param>
        /// <returns>True if succeeded otherwise False</returns>
        bool ConvertToXml(DiscountItemList list, DiscountInfo projectDiscount, ref string xml, ref string errMsg, Hashtable pDuplicatedItems);

        /// <summary>
        ///     Get Xml Project Name and discounts information.
        /// </summary>
        /// <param name="xml">xml representation for BOM or CTL</param>
        /// <param name="errMsg">Output parameter: error message (in case of failure)</param>
        /// <returns>IsSucceeded operation</returns>
        bool GetXmlInfo(string xml, ref string errMsg);

        /// <summary>
        ///     Getter for Project Name
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        ///     Getter and Setter the Project Level Discounts
        /// </summary>
        DiscountInfo ProjectDiscounts { get; set; }
    }

    /// <summary>
    ///     The model class for this plugin.
    /// </summary>
    public class SetDiscountModel
    {
        /// <summary>
        /// Backing field for List; the property getter creates an empty list on first read, so List
        /// never returns null.
        /// </summary>
        internal DiscountItemList _list; 
        internal IXmlHelper _xmlHelper;
        internal IXmlValidator _xmlValidator;

        /// <summary>
        ///     Represents the list of children of the root element, as hardware, software and
        ///     maitenance list.
        /// </summary>
        public DiscountItemList List
        {
            // Lazily creates an empty list, so InitalizeLists only sees a null List while the
            // getter is being bypassed.
            get { if (_list == null) { _list = new DiscountItemList(); } return _list; }
            set { _list = value; }
        }

        /// <summary>
        ///     Contains the mapping between the category number and the name based on the filtered list
        /// </summary>
        public SortedDictionary<string, string> CategoryList { get; internal set; }

        /// <summary>
        ///     Contains the mapping between the vendor number and the name based on the filtered list
        /// </summary>
        public SortedDictionary<string, string> VendorList { get; internal set; }

        /// <summary>
        ///     Contains the mapping between the group number and the name based on the filtered list
        /// </summary>
        public SortedDictionary<string, string> CustomGroupList { get; internal set; }

        /// <summary>
        /// </summary>
        public List<string> DrawingList { get; internal set; }

        /// <summary>
        ///     The Sequence Mode
        /// </summary>
        public ScopeMode ScopeMode { get; internal set; }

        /// <summary>
        ///     The Project Name case Sequence the list contains only one item which dedicated to Project
        /// </summary>
        public string ProjectName { get; internal set; }

        /// <summary>
        ///     the Project Mode Controll
        /// </summary>
        public string ProjectMode
        {
            get
            {
                return ScopeMode == ScopeMode.Instance ? Const.PROJECT_MODE_INSTANCE_LABEL :
                                                         Const.PROJECT_MODE_SEQUENCE_LABEL;
            }
        }

        /// <summary>
        ///     Represents the Project Level Discounts, and contains initial Discounts from Input Xml file
        /// </summary>
        public DiscountInfo ProjectDiscounts { get; internal set; }

        /// <summary>
        ///     Represent for duplicated items as Cat Numbers
        /// </summary>
        internal Hashtable DuplicatedItems { get; set; }

        /// <summary>
        ///     Represents XmlHelper class
        /// </summary>
        internal IXmlHelper XmlHelper
        {
            // A test or caller may inject its own helper through the setter; otherwise the default
            // XmlHelper is built on first use.
            get { if (_xmlHelper == null) { _xmlHelper = new XmlHelper(); } return _xmlHelper; }
            set { _xmlHelper = value; }
        }

        /// <summary>
        ///     Represents the XmlValidator
        /// </summary>
        internal IXmlValidator XmlValidator
        {
            // Created on first use unless a different validator was assigned beforehand.
            get { if (_xmlValidator == null) { _xmlValidator = new XmlValidator(); } return _xmlValidator; }
            set { _xmlValidator = value; }
        }

        /// <summary>
        ///     Initializes a new instance of the SetDiscountModel class.
        /// </summary>
        public SetDiscountModel()
        {
        }

        /// <summary>
        ///     Validates the xml, converts it to the list and initializes the filter lists.
        /// </summary>
        /// <param name="pXmlDiscount">Import the Xml and validate it, then convert it to List</param>
        /// <param name="pScopeMode">List Creation Type (it could be Instance mode or Sequence mode)</param>
        /// <param name="pErrMsg">Out parameter : contains the error message</param>
        public virtual bool Init(string pXmlDiscount, ScopeMode pScopeMode, ref string pErrMsg)
        {
            // Validation runs before any state is reset, so a rejected xml leaves the previous
            // list, scope mode and filter lists in place.
            if (!XmlValidator.Validate(pXmlDiscount, ref pErrMsg))
            {
                return false;
            }

            // From here on the model is partly reset; a later failure returns false with the new
            // empty list and whatever ConvertToList added.
            ScopeMode = pScopeMode;
            List = new DiscountItemList();

            DrawingList = new List<string>();
            // Fresh table for each Init. ConvertToList adds repeated catalog numbers keyed by item
            // ID; Hashtable.Add throws on a repeated ID, and CreateList turns that into a failed
            // conversion.
            DuplicatedItems = new Hashtable();

            if (!XmlHelper.ConvertToList(pXmlDiscount, pScopeMode, List, ref pErrMsg, DuplicatedItems))
            {
                return false;
            }

            // Read only after ConvertToList, since the helper fills these values while parsing.
            ProjectName = XmlHelper.ProjectName;
            ProjectDiscounts = XmlHelper.ProjectDiscounts;

            // Project discounts come straight from the xml attributes, so they are range-checked
            // here against 0 to 100. An attribute that cannot be parsed already reads as 0.
            if (!XmlValidator.IsValidDiscounts(ProjectDiscounts, ref pErrMsg))
            {
                return false;
            }

            if (!InitalizeLists())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the four filter sources from the current List. The lists are derived from the
        /// items, so this must run after the list is filled.
        /// </summary>
        internal bool InitalizeLists()
        {
            if (List == null)
            {
                return false;
            }

            CategoryList = List.GetCategoryList();
            VendorList = List.GetVendorList();
            CustomGroupList = List.GetCustomGroupList();
            DrawingList = List.GetDrawingList();

            return true;
        }

        public virtual bool ApplyFilter(bool bIsProjectSelectd, string drawingSelected, string vendorFilter, string categoryFilter, string customGroupFilter, ref string pErrMsg)
        {
            // Null filters are rejected, but an empty vendor, category or group string is passed
            // through to IsMatch. A drawing name must be non-empty unless the project is
            // selected.
            if (vendorFilter == null || categoryFilter == null || customGroupFilter == null || (!bIsProjectSelectd && string.IsNullOrEmpty(drawingSelected)))
            {
                return false;
            }

            // Selecting the project clears the drawing filter, so items are matched on vendor,
            // category and group only.
            if (bIsProjectSelectd)
            {
                drawingSelected = string.Empty;
            }

            ApplyFilterInternal(List, drawingSelected, vendorFilter, categoryFilter, customGroupFilter, ref pErrMsg);

	        return true;
        }

        /// <summary>
        /// Marks each item visible or hidden and recurses into children. A parent's flag does not
        /// affect its children; each node is matched on its own.
        /// </summary>
        internal void ApplyFilterInternal(DiscountItemList pList, string drawingSelected, string vendorFilter, string categoryFilter, string customGroupFilter, ref string pErrMsg)
        {
            foreach (var item in pList.Items)
            {
                var status = item.IsMatch(drawingSelected, vendorFilter, categoryFilter, customGroupFilter);

                if (!status)
                {
                    item.Visiable = false;
                }
                else
                {
                    item.Visiable = true;
                }

                if (item.HasChildren)
                {
                    ApplyFilterInternal(item.Children, drawingSelected, vendorFilter, categoryFilter, customGroupFilter, ref pErrMsg);
                }
            }
        }

        public virtual bool ApplyDiscount(DiscountInfo pDiscount, ref string pErrMsg, bool bAllDevices = true)
        {
            return ApplyDiscountInternal(List, pDiscount, ref pErrMsg, bAllDevices);
        }

        /// <summary>
        /// The discount is validated again at every level of the recursion. Children are handled
        /// before their parent, and the first failure stops the walk, so items already visited keep
        /// their new discount.
        /// </summary>
        internal bool ApplyDiscountInternal(DiscountItemList pList, DiscountInfo pDiscount, ref string pErrMsg, bool bAllDevices = true)
        {
            if (!XmlValidator.IsValidDiscounts(pDiscount, ref pErrMsg))
            {
                return false;
            }

            foreach (var item in pList.Items)
            {
                // Hidden parents still pass the discount down, because a visible child may sit
                // under a parent that did not match.
                if (item.HasChildren)
                {
                    var bIsDiscountSet = ApplyDiscountInternal(item.Children, pDiscount, ref pErrMsg, bAllDevices);

                    if (!bIsDiscountSet)
                    {
                        return false;
                    }
                }

                if (item.Visiable)
                {
                    if (!item.SetDiscount(pDiscount, bAllDevices, true))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sets one item's discount. The item must exist and be visible after the last filter;
        /// hidden items are rejected.
        /// </summary>
        public virtual bool ApplyDiscount(string pItemID, float pDiscount, ref string pErrMsg)
        {
            if (!XmlValidator.IsValidDiscounts(pDiscount, ref pErrMsg))
            {
                return false;
            }

            DiscountItem objItem = null;

            if (!List.FindID(pItemID, ref objItem))
            {
                return false;
            }

            if (!objItem.Visiable)
            {
                return false;
            }

            // The return value of SetDiscount is ignored here, so this method returns true once
            // the item is found and visible.
            objItem.SetDiscount(pDiscount, true, false);
            return true;
        }

        /// <summary>
        /// Returns its argument unchanged; the presenter uses the result to show or hide the
        /// selection control.
        /// </summary>
        public virtual bool ApplySelection (bool bShow)
        {
            return bShow;
        }

        public virtual bool ApplySelectAll(bool bSelect)
        {
            return List.SelectAll(bSelect);
        }
        
        /// <summary>
        /// Uses the duplicate table from the last Init, so the output also holds the repeated
        /// catalog entries that were merged on load.
        /// </summary>
        public virtual bool SaveData(DiscountItemList pList, DiscountInfo pProjectDiscount, ref string pXml, ref string pErrMsg)
        {
            bool bIsSucceeded = XmlHelper.ConvertToXml(pList, pProjectDiscount, ref pXml, ref pErrMsg, DuplicatedItems);
            return bIsSucceeded;
        }
    }
}
