/*
 * Holds DiscountItem objects in its Items list, and every method here works on that list rather
 * than on the dictionary entries it inherits. It searches the item tree depth-first by name or ID,
 * and it selects or deselects every item recursively. It also collects the distinct vendor,
 * category and custom-group values across all levels into sorted maps, and gathers drawing names
 * from top-level items, for use as filter choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.SetDiscount
{
    public class DiscountItemList : SortedDictionary<string, DiscountItem>
    {
        public List<DiscountItem> Items { get; internal set; }
        /// <summary>
        /// Reports Items.Count and hides the inherited dictionary's Count.
        /// </summary>
        public int Count { get { return Items.Count; } }

        #region Methods

        public DiscountItemList()
        {
            Items = new List<DiscountItem>();
        }

        public DiscountItemList(DiscountItemList pList)
        {
            // Shares the same list instance, so an item added through either object appears in
            // both.
            Items = pList.Items;
        }

        /// <summary>
        /// The duplicate check uses List.Contains, which with no Equals override compares
        /// references. bForceToAdd skips the check.
        /// </summary>
        public bool Add(DiscountItem pItem, bool bForceToAdd = false)
        {
            if (pItem == null || pItem.InstanceName == null) { return false; }

            if (!bForceToAdd && Items.Contains(pItem)) { return false; }

            Items.Add(pItem);

            return true;
        }

        /// <summary>
        /// Depth-first: each item is tested before its children, and the first match wins.
        /// pTargetItem is left untouched when nothing matches.
        /// </summary>
        public virtual bool Find(string pInstanceName, ref DiscountItem pTargetItem)
        {
            if ((Items == null) || (Items.Count == 0) || string.IsNullOrEmpty(pInstanceName)) { return false; }

            foreach (DiscountItem childItem in Items)
            {
                if (childItem.ToString().Equals(pInstanceName))
                {
                    pTargetItem = childItem;
                    return true;
                }

                if (childItem.HasChildren && childItem.Children.Find(pInstanceName, ref pTargetItem))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same traversal as Find, but compares each item's ID.
        /// </summary>
        public virtual bool FindID(string pID, ref DiscountItem pTargetItem)
        {
            if ((Items == null) || (Items.Count == 0) || string.IsNullOrEmpty(pID)) { return false; }

            foreach (DiscountItem childItem in Items)
            {
                if (childItem.ID.ToString().Equals(pID))
                {
                    pTargetItem = childItem;
                    return true;
                }

                if (childItem.HasChildren && childItem.Children.FindID(pID, ref pTargetItem))
                {
                    return true;
                }
            }

            return false;
        }

        public Boolean SelectAll(Boolean bSelect)
        {
            foreach (DiscountItem item in Items)
            {
                item.SelectAll(bSelect);
            }
            
            // Returns the flag it was given, not a result of the walk.
            return bSelect;
        }
    
        /// <summary>
        /// Each key maps to itself, so the sorted keys are the distinct trimmed categories found
        /// anywhere in the tree.
        /// </summary>
        public SortedDictionary<string, string> GetCategoryList()
        {
          SortedDictionary<string, string> hash = new SortedDictionary<string, string>();
          GetListInternal(hash, Items, FilterType.ByCategory);
          return hash;
        }

        public SortedDictionary<string, string> GetVendorList()
        {
            SortedDictionary<string, string> hash = new SortedDictionary<string, string>();
            GetListInternal(hash, Items, FilterType.ByVendor);
            return hash;
        }

        /// <summary>
        /// Splits each group string, so "B, A" adds keys "A" and "B". An item with an empty
        /// CustomGroup contributes the key "".
        /// </summary>
        public SortedDictionary<string, string> GetCustomGroupList()
        {
            SortedDictionary<string, string> hash = new SortedDictionary<string, string>();
            bool bSplitByComma = true;
            GetListInternal(hash, Items, FilterType.ByCustomGroup, bSplitByComma);
            return hash;
        }

        /// <summary>
        /// Reads only top-level items, not children. The names are de-duplicated and then sorted.
        /// </summary>
        public List<string> GetDrawingList()
        {
            List<string> drawingList = new List<string>();
            foreach (DiscountItem item in Items)
            {
                foreach (string drawing in item.DrawingList)
                {
                    if (!drawingList.Contains(drawing))
                    {
                        drawingList.Add(drawing);
                    }
                }
            }

            drawingList.Sort();

            return drawingList;
        }

        /// <summary>
        /// Recurses into children with the same map, so values from every level are merged. Keys
        /// are trimmed, and a value is added only the first time it is seen.
        /// </summary>
        internal void GetListInternal(SortedDictionary<string, string> hash, List<DiscountItem> items, FilterType filterType, bool bSplitByComma = false)
        {
            foreach (DiscountItem child in items)
            {
                string keyList = filterType == FilterType.ByVendor ? child.Vendor : (filterType == FilterType.ByCategory ? child.Category : child.CustomGroup);
                if (bSplitByComma)
                {
                    foreach (string key in keyList.Trim().Split(','))
                    {
                        if (!hash.ContainsKey(key.Trim()))
                        {
                            hash.Add(key.Trim(), key.Trim());
                        }
                    }
                }
                else
                {
                    string key = keyList;
                    if (!hash.ContainsKey(key.Trim()))
                    {
                        hash.Add(key.Trim(), key.Trim());
                    }
                }

                if (child.HasChildren)
                {
                    GetListInternal(hash, child.Children.Items, filterType, bSplitByComma);
                }
            }
        }
    }
    #endregion
}
