/*
 * Models one priced bill-of-materials line that can own child lines, records the drawings it
 * appears in, and derives a discounted final price. Init validates and normalises the inputs,
 * using Const defaults where needed, then calcPrice computes FinalPrice from UnitPrice,
 * SpecificDiscount and Quantity. The SetDiscount overloads and SelectAll walk Children
 * recursively, so a call on a root reaches every descendant. Per-drawing quantities and custom
 * groups live in two hashtables keyed by drawing name. IsMatch combines the vendor, category,
 * custom group and drawing filters to decide whether the item is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.SetDiscount
{
    public class DiscountItem : IComparable<DiscountItem>
    {
        //Basic info to draw Item object *
        public string InstanceName { get; internal set; }
        public string Vendor { get; internal set; }
        public bool IsChassis { get; internal set; }
        public string Category { get; internal set; }
        /// <summary>
        /// Holds either numeric text or one of the placeholders "N/A" and "EOL". Only numeric text
        /// yields a computed FinalPrice.
        /// </summary>
        public string UnitPrice { get; internal set; }
        public string Currency { get; internal set; }
        public string ExchangeRate { get; set; }
        /// <summary>
        /// SpecificDiscount is the percentage set on this item. ActualDiscount is copied from it
        /// each time a price is computed.
        /// </summary>
        public float SpecificDiscount { get; internal set; }
        public float ActualDiscount { get; internal set; }
        public int Quantity { get; internal set; }
        public string FinalPrice { get; internal set; }
        public string CustomGroup { get; internal set; }
        //Basic info to draw Item object *
        public DiscountInfo DiscountInfo { get; internal set; }
        public DiscountItemList Children { get; internal set; }
        public Boolean UseProjectDiscount { get; internal set; }
        public virtual List<String> DrawingList { get; set; }
        public Boolean Selected { get; set; }

        /// <summary>
        /// Dereferences DiscountInfo, which Init never assigns, so DiscountInfo must be set before
        /// this is read.
        /// </summary>
        public Boolean IsSpecificDisocunt
        {
            get { return DiscountInfo.IsSpecificDisocunt; }
        }

        /// <summary>
        /// Becomes true when Add creates the child list on the first child and stays true from then
        /// on.
        /// </summary>
        public Boolean HasChildren
        {
            get
            {
                return (Children == null) ? false : true;
            }
        }

        /// <summary>
        /// Joins the entries with commas and then drops the final comma, e.g. ["A","B"] gives
        /// "A,B". With Init's default empty drawing name the list is [""] and the result is "". An
        /// empty list would make the Substring length -1 and throw.
        /// </summary>
        public string DrawingNames
        {
            get
            {
                string str = string.Empty;
                foreach (string s in DrawingList)
                {
                    str = str + s + ",";
                }

                return str.Substring(0, str.Length - 1);
            }
        }

        public string ID { get; set; }

        public bool IsModified { get; set; }

        public bool IsNull { get; set; }

        public bool Visiable { get; set; }

        /// <summary>
        /// Maps each drawing name to an integer quantity. Init seeds it with DrawingNames mapped to
        /// Quantity.
        /// </summary>
        public Hashtable MapDrawingToQuantity { get; set; }

        /// <summary>
        /// Maps each drawing name to a comma-separated group string built by
        /// UpdateMapDrawingToCustomGroup. IsMatch checks the item-level CustomGroup only while this
        /// map is empty.
        /// </summary>
        public Hashtable MapDrawingToCustomGroup { get; set; }
        
        #region Methods

        /// <summary>
        /// If the name or vendor is empty, Init returns false before assigning anything. The
        /// constructor does not look at that result, so the item keeps default values such as a
        /// null DrawingList.
        /// </summary>
        public DiscountItem(string pInstanceName, string pVendor, int pQuantity, string pID, string pPlatform = "", string pCategory = "", string pUnitPrice = "", string pCurrency = "", string pExRate = "", string pDrawingName = "", float pSpecificDiscount = 0.0f, bool pUseProjectDiscount = true)
        {
            Init(pInstanceName, pVendor, pQuantity, pID, pPlatform, pCategory, pUnitPrice, pCurrency, pExRate, pDrawingName, pSpecificDiscount, pUseProjectDiscount);
        }

        internal Boolean Init(string pInstanceName, string pVendor, int pQuantity, string pID = "", string pPlatform = "", string pCategory = "", string pUnitPrice = "", string pCurrency = "", string pExRate = "", string pDrawingName = "", float pSpecificDiscount = 0.0f, bool pUseProjectDiscount = true)
        {
            if (string.IsNullOrEmpty(pInstanceName)) { return false; }

            if (string.IsNullOrEmpty(pVendor)) { return false; }

            InstanceName = pInstanceName;
            Vendor = pVendor;
            // A zero or negative quantity becomes 1.
            Quantity = pQuantity <= 0 ? 1 : pQuantity;
            ID = pID;
            Category = string.IsNullOrEmpty(pCategory) ? string.Empty : pCategory;
            Currency = string.IsNullOrEmpty(pCurrency) ? Const.CURRENCY_DEFAULT : pCurrency;
            float exRate = 1.0f;
            // True when the rate is empty or parses. An empty rate keeps exRate at 1.0 and stores
            // "1". Unparsable text such as "abc" stores Const.EXCHANGE_RATE_DEFAULT and forces
            // UnitPrice to "N/A".
            bool isvalidXrate = string.IsNullOrEmpty(pExRate) || float.TryParse(pExRate, out exRate);
            pExRate = isvalidXrate  ? exRate.ToString() : Const.EXCHANGE_RATE_DEFAULT;
            float unitPriceNum = 0.0f;
            bool isValidPrice = IsValidPrice(pUnitPrice, out unitPriceNum);
            // Requires both checks, so price "12.5" with exchange rate "x" still becomes "N/A".
            UnitPrice = isValidPrice && isvalidXrate  ? pUnitPrice : Const.DISCOUNT_UNITPRICE_DEFAULT;
            // An out-of-range discount such as 150 is replaced by 0.
            SpecificDiscount = IsValidDiscount(pSpecificDiscount) ? pSpecificDiscount : Const.MIN_DISCOUNT_VAL;
            UseProjectDiscount = pUseProjectDiscount;
            CustomGroup = "";
            DrawingList = new List<String>();
            DrawingList.Add(pDrawingName);
            IsChassis = string.IsNullOrEmpty(pPlatform) ? false : pPlatform.ToLower().Trim().Equals(Const.CHASSIS_GROUP);

            // Must run after UnitPrice, SpecificDiscount and Quantity are assigned, because it
            // reads all three.
            calcPrice();
            Visiable = true;
            IsModified = false;
            IsNull = false;
            MapDrawingToQuantity = new Hashtable();
            // Seeded after DrawingList holds its single entry, so the key is that one drawing
            // name.
            MapDrawingToQuantity[DrawingNames] = Quantity;
            MapDrawingToCustomGroup = new Hashtable();
            return true;
        }

        internal Boolean IsValidDiscount(float pSpecificDiscount)
        {
            if (!(pSpecificDiscount < Const.MIN_DISCOUNT_VAL) && !(pSpecificDiscount > Const.MAX_DISCOUNT_VAL))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true for numeric text and for the "N/A" and "EOL" placeholders, compared
        /// case-insensitively after trimming. For placeholders the numeric out value stays 0.
        /// </summary>
        internal bool IsValidPrice(string pUnitPrice, out float pUnitPriceNum)
        {
            pUnitPriceNum = 0.0f;
            if (string.IsNullOrEmpty(pUnitPrice)) { return false; }

            if ((float.TryParse(pUnitPrice, out pUnitPriceNum)) ||
                (pUnitPrice.ToUpper().Trim().Equals(Const.DISCOUNT_UNITPRICE_DEFAULT)) ||
                (pUnitPrice.ToUpper().Trim().Equals(Const.DISCOUNT_UNITPRICE_EOL))
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Discounts and rounds the unit price before multiplying by quantity. Example: UnitPrice
        /// "19.99", discount 10, Quantity 2 gives 19.99 - 1.999 = 17.991, rounded to 17.99, times 2
        /// = 35.98. Price "200", discount 15, Quantity 3 gives 170 × 3 = 510, which becomes
        /// "510.00".
        /// </summary>
        internal void calcPrice()
        {
            ActualDiscount = SpecificDiscount;
            FinalPrice = Const.DISCOUNT_FINALPRICE_DEFAULT;

            float unitPriceNum;
            bool isValidPrice = float.TryParse(UnitPrice, out unitPriceNum);
            Boolean isValidDiscount = IsValidDiscount(ActualDiscount);

            if ((isValidPrice) && (isValidDiscount))
            {
                FinalPrice = (Quantity * Math.Round((unitPriceNum - ((ActualDiscount * unitPriceNum) / 100)), 2)).ToString();
                // ".00" is appended only when the text has no '.', so a value like "35.9" keeps
                // one decimal.
                FinalPrice = FinalPrice = !FinalPrice.Contains(".") ? FinalPrice + ".00" : FinalPrice;
            }
        }

        /// <summary>
        /// Performs the same computation as calcPrice for a given quantity. It writes the result
        /// through the ref argument and leaves FinalPrice unchanged.
        /// </summary>
        internal void calcDrawingPrice(int pQty, ref string pFinalPrice)
        {
            ActualDiscount = SpecificDiscount;
            pFinalPrice = Const.DISCOUNT_FINALPRICE_DEFAULT;

            float unitPriceNum;
            bool isValidPrice = float.TryParse(UnitPrice, out unitPriceNum);
            Boolean isValidDiscount = IsValidDiscount(ActualDiscount);

            if ((isValidPrice) && (isValidDiscount))
            {
                pFinalPrice = (pQty * Math.Round((unitPriceNum - ((ActualDiscount * unitPriceNum) / 100)), 2)).ToString();
                pFinalPrice = pFinalPrice = !pFinalPrice.Contains(".") ? pFinalPrice + ".00" : pFinalPrice;
            }
        }

        /// <summary>
        /// Creates Children on the first call. It returns true for any non-null item, even when
        /// DiscountItemList.Add declines it as already present.
        /// </summary>
        public Boolean Add(DiscountItem pItem)
        {
            if (pItem == null) { return false; }

            if (Children == null) { Children = new DiscountItemList(); }
            Children.Add(pItem);

            return true;
        }

        /// <summary>
        /// Applies when forced, or when the item is both selected and visible. The trimmed,
        /// lower-cased category chooses the rate, with hardware as the fallback; for example
        /// "Services " takes ServiceDiscount. Children are visited even when this item was skipped.
        /// An invalid rate returns false and stops the walk, leaving later siblings unchanged.
        /// </summary>
        public virtual Boolean SetDiscount(DiscountInfo pDiscount, bool bForceDiscount = true, bool bRecursive = true)
        {
            if (pDiscount == null) { return false; }

            if (bForceDiscount || ((Selected) && (Visiable)))
            {
                // Cleared before the rate is validated, so a rejected rate still leaves it false.
                UseProjectDiscount = false;
                string str = Category.ToLower().Trim();
                float discount = 0;

                if (str.Equals(Const.SOFTWARE_ITEM) || str.Equals(Const.SOFTWARE_CATEGORY))
                {
                    discount = pDiscount.SoftwareDiscount;
                }
                else if (str.Equals(Const.SERVICE_ITEM))
                {
                    discount = pDiscount.ServiceDiscount;
                }
                else if (str.StartsWith(Const.SUBSCRIPTION_CATEGORY))
                {
                    discount = pDiscount.SubscriptionDiscount;
                }
                else
                {
                    discount = pDiscount.HardwareDiscount;
                }

                if (!IsValidDiscount(discount)) { return false; }

                SpecificDiscount = discount;
                IsModified = true;

                calcPrice();
            }

            if ((HasChildren) && bRecursive)
            {
                foreach (DiscountItem childItem in Children.Items)
                {
                    if (!childItem.SetDiscount(pDiscount, bForceDiscount, bRecursive)) { return false; }
                }
            }

            return true;
        }

        /// <summary>
        /// Stores the value without a range check. IsNull flags out-of-range values such as -1, and
        /// calcPrice then leaves FinalPrice at "N/A". This overload ignores Visiable and always
        /// returns true, so the child loop never stops early.
        /// </summary>
        public Boolean SetDiscount(float pDiscount, bool bForceDiscount = true, bool bRecursive = true)
        {
            IsNull = IsValidDiscount(pDiscount) ? false : true;

            if (bForceDiscount || Selected)
            {
                SpecificDiscount = pDiscount;
                IsModified = true;
                calcPrice();
            }

            if ((HasChildren) && bRecursive)
            {
                foreach (DiscountItem childItem in Children.Items)
                {
                    if (!childItem.SetDiscount(pDiscount, bForceDiscount, bRecursive)) { return false; }
                }
            }

            return true;
        }

        public void SelectAll(Boolean bSelect)
        {
            Selected = bSelect;

            if (HasChildren)
            {
                foreach (DiscountItem childItem in Children.Items)
                {
                    childItem.SelectAll(bSelect);
                }
            }
        }

        /// <summary>
        /// Adds to the current quantity rather than replacing it, e.g. 2 plus 3 gives 5 and
        /// recomputes the price. The second check rejects a sum that wraps past int.MaxValue into a
        /// negative number.
        /// </summary>
        public bool SetItemQuantity(int pQuantity)
        {
            if (pQuantity <= 0) { return false; }

            if (Quantity + pQuantity <= 0) { return false; }

            Quantity += pQuantity;
            calcPrice();
            return true;
        }

        public bool SetItemCustomGroup(string pCustomGroup, bool bConcatenate = false)
        {
            if (string.IsNullOrEmpty(pCustomGroup)) { return false; }

            // The new group is placed first: existing "A" with "B" concatenated gives "B, A". An
            // empty CustomGroup yields "B, ".
            pCustomGroup = bConcatenate ? (pCustomGroup + ", " + CustomGroup) : pCustomGroup;
            CustomGroup = pCustomGroup;

            return true;
        }

        public bool IsCustomGroupExist(string pCusomGroup)
        {
            if (string.IsNullOrEmpty(CustomGroup)) { return false; }

            // Splits on comma and trims each part, so a group that follows ", " still matches.
            return CustomGroup.Split(',').Select(s => s.Trim()).Contains(pCusomGroup);
        }

        /// <summary>
        /// Rejects empty and already listed names. The quantity map is updated separately through
        /// UpdateMapDrawingToQty.
        /// </summary>
        public bool UpdateDrawingList(string pDrawingName)
        {
            if (string.IsNullOrEmpty(pDrawingName)) { return false; }

            if (DrawingList.Contains(pDrawingName)) { return false; }

            DrawingList.Add(pDrawingName);
            return true;
        }

        /// <summary>
        /// Vendor and category compare exactly and case-sensitively, with the literal "All" acting
        /// as a wildcard. Any null filter returns false.
        /// </summary>
        public bool IsMatch(string pDrawingSelected, string pVendorFilter, string pCategoryFilter, string pCustomGroupFilter)
        {
            if (pDrawingSelected == null || pVendorFilter == null || pCategoryFilter == null || pCustomGroupFilter == null)
            {
                return false;
            }

            string strSelectLabel = "All";
            if (pVendorFilter.Equals(strSelectLabel) || Vendor.Equals(pVendorFilter))
            {
                if (pCategoryFilter.Equals(strSelectLabel) || Category.Equals(pCategoryFilter))
                {
                    // Once any per-drawing groups exist and a drawing is selected, that drawing's
                    // groups are checked, and only if that drawing has an entry.
                    if ((MapDrawingToCustomGroup.Count == 0 && (pCustomGroupFilter.Equals(strSelectLabel) || ContainsCustomGroup(CustomGroup, pCustomGroupFilter))) ||
                            (MapDrawingToCustomGroup.Count > 0 && ((pDrawingSelected.Equals("") && (pCustomGroupFilter.Equals(strSelectLabel) || ContainsCustomGroup(CustomGroup, pCustomGroupFilter))) ||
                            (!pDrawingSelected.Equals("") && ((pCustomGroupFilter.Equals(strSelectLabel) || MapDrawingToCustomGroup.ContainsKey(pDrawingSelected) && ContainsCustomGroup(MapDrawingToCustomGroup[pDrawingSelected]?.ToString(), pCustomGroupFilter)))))))
                    {
                        // Applied after the group checks. An empty drawing selection matches every
                        // drawing.
                        if (string.IsNullOrEmpty(pDrawingSelected) || DrawingList.Contains(pDrawingSelected))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when either argument is null, or when both are empty. Otherwise it needs an
        /// exact trimmed part, e.g. "A, B" contains "B".
        /// </summary>
        private bool ContainsCustomGroup(string pGroup, string pInnerGroup)
        {
            if (pGroup == null || pInnerGroup == null)
            {
                return true;
            }

            if (string.IsNullOrEmpty(pGroup) && string.IsNullOrEmpty(pInnerGroup))
            {
                return true;
            }

            string[] groupArray = pGroup.Split(',');
            foreach (string group in groupArray)
            {
                if (group.Trim().Equals(pInnerGroup.Trim()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds pQty to the stored count, starting from 0 when the entry is missing or does not
        /// parse. The map must exist; Init creates it.
        /// </summary>
        public void UpdateMapDrawingToQty(string pDrawingName, int pQty)
        {
            int currencyQty = 0;
            if (MapDrawingToQuantity != null && MapDrawingToQuantity.ContainsKey(pDrawingName))
            {
                currencyQty = int.TryParse(MapDrawingToQuantity[pDrawingName].ToString(), out currencyQty) ? currencyQty : 0;
            }

            MapDrawingToQuantity[pDrawingName] = (currencyQty + pQty);
        }

        /// <summary>
        /// Starts the outputs from the item totals and returns false when the drawing has no entry.
        /// Otherwise it reprices for that drawing's quantity: Quantity 5, drawing count 2, price
        /// 100, discount 10 gives "180.00".
        /// </summary>
        public bool GetMapDrawingToQty(string pDrawingName, out int pDrawingQty, out string pDrawingFinalPrice)
        {
            pDrawingQty = Quantity;
            pDrawingFinalPrice = FinalPrice;

            if (this.MapDrawingToQuantity == null || !MapDrawingToQuantity.ContainsKey(pDrawingName))
            {
                return false;
            }

            bool bRet = int.TryParse(MapDrawingToQuantity[pDrawingName].ToString(), out pDrawingQty);
            if (bRet)
            {
                calcDrawingPrice(pDrawingQty, ref pDrawingFinalPrice);
            }

            return bRet;
        }

        public void UpdateMapDrawingToCustomGroup(string pDrawingName, string pCustomGroup)
        {
            // The Hashtable indexer yields null for a missing key, so a first entry falls to the
            // else branch. Example: adding "A" then "B" stores "A, B", and adding "B" again leaves
            // it unchanged.
            string strCustomGroup = MapDrawingToCustomGroup[pDrawingName]?.ToString() ?? string.Empty;
            if (MapDrawingToCustomGroup[pDrawingName] != null && !string.IsNullOrEmpty(MapDrawingToCustomGroup[pDrawingName].ToString()))
            {
                // Duplicate check splits on comma and trims each part, so a repeated group after
                // ", " is not added again.
                if (!MapDrawingToCustomGroup[pDrawingName].ToString().Split(',').Select(s => s.Trim()).Contains(pCustomGroup))
                {
                    strCustomGroup = MapDrawingToCustomGroup[pDrawingName]?.ToString() + ", " + pCustomGroup;
                }
            }
            else
            {
                strCustomGroup = pCustomGroup;
            }

            MapDrawingToCustomGroup[pDrawingName] = strCustomGroup;
        }

        /// <summary>
        /// Falls back to the item-level CustomGroup when the drawing has no entry. A stored value
        /// is returned sorted.
        /// </summary>
        public bool GetMapDrawingToCustomGroup(string pDrawingName, out string pCustomGroup)
        {
            pCustomGroup = CustomGroup;

            if (MapDrawingToCustomGroup == null || !MapDrawingToCustomGroup.ContainsKey(pDrawingName))
            {
                return false;
            }

            pCustomGroup = MapDrawingToCustomGroup[pDrawingName].ToString();
            pCustomGroup = SortCustomGroup(ref pCustomGroup);
            return true;
        }

        private static string SortCustomGroup(ref string pCustomGroup)
        {
            if (string.IsNullOrEmpty(pCustomGroup))
            {
                return pCustomGroup;
            }

            // Removes empty parts, sorts the untrimmed parts, then trims each one and rejoins them
            // with ", ". The final Substring removes the trailing ", ", and an all-empty input
            // stays "".
            string[] sorted = pCustomGroup.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(s => s).ToArray();
            pCustomGroup = string.Empty;
            foreach (string s in sorted)
            {
                pCustomGroup += s.Trim() + ", ";
            }

            pCustomGroup = pCustomGroup.Length > 1 ? pCustomGroup.Substring(0, pCustomGroup.Length - 2) : pCustomGroup;
            return pCustomGroup;
        }

        /// <summary>
        /// DiscountItemList.Find matches items by this value.
        /// </summary>
        public override string ToString()
        {
            return InstanceName;
        }

        /// <summary>
        /// Returns 0 for null or an equal ID and 1 otherwise, never a negative value. It therefore
        /// tells equal from unequal IDs but gives no order.
        /// </summary>
        public int CompareTo(DiscountItem pItem)
        {
            if (pItem == null)
            {
                return 0;
            }
            if (!ID.Equals(pItem.ID))
            {
                return 1;
            }
            return 0;
        }
        #endregion
    }
}
