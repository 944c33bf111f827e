using System;
using System.Collections.Generic;
using System.Linq;
using NreAPI;

namespace Solbetia.NreRules.Rules
{
    /// <summary>
    /// Allows only the listed quantities on this item and suggests the nearest valid quantity.
    /// </summary>
    public class RestrictedQtyRule : Rule
    {
        private SortedList<int, int> allowedQtyList = new SortedList<int, int>();

        public RestrictedQtyRule(IEnumerable<int> restrictedList)
        {
            if (restrictedList != null)
            {
                foreach (var cur in restrictedList)
                {
                    // A sorted list keyed by quantity drops duplicates and keeps the allowed
                    // values in ascending order.
                    allowedQtyList[cur] = cur;
                }
            }
        }
        public override int Evaluate()
        {
            if (allowedQtyList == null || !allowedQtyList.Any())
            {
                return 1;
            }

            // if the parent is not root.
            Device parent = !ThisDevice.AmRootOrUnderScopeOrSalesBundle() ? ThisDevice.PhysicalParent : null;
            string itemPath = ThisDevice.ItemPath;
            int productId = ThisDevice.ProductID;
        
            // itemPath will be a string like "1:56:64", the first component is root PD.
            // the path also contains the path to the product that was ordered.
            IEnumerable<int> itemPathComponents = null;
            if (!String.IsNullOrEmpty(itemPath))
            {
                try
                {
                    // Split and Select run lazily, so a non-numeric path part throws later, where
                    // it is used, not inside this try.
                    itemPathComponents = itemPath.Split(new char[] { ':' }).Select(cur => Convert.ToInt32(cur));
                }
                catch {
                }
                
            }
            // get the qty that is to be allowed on this item.
            int qty = ThisDevice.Int32Quantity;

            // if the qty is already present in the list
            // do nothing
            if (allowedQtyList.ContainsKey(qty))
            {
                return 1;
            }

            string errorMsg = Utils.GetMatchQtyMsg(ThisDevice.Name, allowedQtyList.Keys);
            this.SetErrorMsg(errorMsg);
            this.SetRuleTitle(errorMsg);

            if (parent == null)
            {
                // The rule fails with just a message because there is nowhere to add items.
                return -1; //if there is no parent for add
            }
            bool bSet = false;
            int[] nls = allowedQtyList.Keys.ToArray();
            if (nls.Count() == 1)
            {
                if (nls[0] > qty)
                {
                    // we are violating the min-restriction.
                    AppendToAddList(parent, productId, itemPathComponents, nls[0] - qty); // only add 
                }
                if (nls[0] < qty)
                {
                    // we are violating the max-restriction.
                    AppendToRemoveList(ThisDevice, qty - nls[0]);
                }
            }
            else
            {
                // With allowed values 2, 5, 10 and quantity 3, the suggestion is to add 2 (up to
                // 5) or remove 1 (down to 2).
                for (int i = 0; i < nls.Count() - 1; i++)
                {
                    // if the qty is LESS than the minimum required qty on the item, create an addlist
                    if (i == 0 && nls[i] > qty)
                    {
                        // note: if we have a restricted rule to allow only certain quantity, then the item(if ordered) will always be in-housed.
                        // thus when we are suggesting the user to add items, they need to be added to the parent.
                        AppendToAddList(parent, productId, itemPathComponents, nls[i] - qty); // only add 
                        bSet = true;
                    }
                    else if (nls[i + 1] > qty && nls[i] < qty)
                    {
                        // we are violating the min-restriction.
                        // the qty lies between items 1 and 2
                        // add item 2 and remove item1
                        AppendToAddList(parent, productId, itemPathComponents, nls[i + 1] - qty);
                        AppendToRemoveList(ThisDevice, qty - nls[i]);
                        bSet = true;
                    }
                }

                if (bSet)
                {
                    return -1;
                }

                // This is reached only when the quantity is above every allowed value, so the
                // excess over the largest one is removed.
                int lastItem = allowedQtyList.Keys.LastOrDefault();
                if (lastItem < qty)
                {
                    // we are violating the max-restriction.
                    AppendToRemoveList(ThisDevice, qty - lastItem);
                }
            }
            return -1;
        }
    }
}
