/*
 * Caps a component group's total quantity at Qty. The static Evaluate and
 * HandleRemoveListsForMaxRules are shared, and DependencyRule calls the helper directly with its
 * own message. When the total is over the limit, the helper sets the message and title, records
 * the excess and queues removals, counting in months when LibYearInstMonth entries exist.
 * CheckOptions marks matching options valid with a per-option cap while room remains, and invalid
 * once the limit is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solbetia.NreRules.Locators;
using NreAPI;

namespace Solbetia.NreRules.Rules
{
    public class MaxRule : QtyRule
    {
        /// <summary>
        /// The capped group; when null, CheckOptions returns without checking.
        /// </summary>
        private IComponentLocator locator;

        public MaxRule(Context.RuleContext ruleContext, IComponentLocator locator)
            : base(ruleContext)
        {
            this.locator = locator;
        }

        public override int Evaluate()
        {
            // Passes null items, so the static overload starts with a fresh list that
            // GetQtyInfoTotal fills.
            return Evaluate(null, this.locator, this.Qty, this);
        }

        public static int Evaluate(List<Device> existingItems, IComponentLocator locator, int Qty, NreAPI.Rule baseRule)
        {
            if (existingItems == null)
            {
                existingItems = new List<Device>();
            }
            // get the quantity of the alloted devices.
            var qtyInfo = Utils.GetQtyInfoTotal(locator, baseRule.ThisDevice, existingItems);
            // Compares the double total, so a fractional excess such as 5.5 against 5 already
            // fails.
            if (qtyInfo.DoubleQty > Qty)
            {
                HandleRemoveListsForMaxRules(existingItems, locator, Qty, baseRule, qtyInfo, null);              
                return -1;
            }

            return 1;
        }

        public static void HandleRemoveListsForMaxRules(List<Device> existingItems, IComponentLocator locator, int Qty, NreAPI.Rule baseRule, QtyInfoTotal total, string msg)
        {
            if (total.LibYearInstMonth != null && total.LibYearInstMonth.Any())
            {
                // In this branch limit and total are in months: Qty is multiplied by 12, e.g. Qty
                // 1 against 18 months gives an excess of 6.
                int removeQty = total.Int32QtyInMonth;
                if (msg == null)
                {
                    msg = Utils.GetErrorMessageForMaxRuleInMonth(Qty * 12, removeQty, locator.GroupName);
                }
                baseRule.SetErrorMsg(msg);
                baseRule.SetRuleTitle(msg);
                // With exactly one existing item the whole excess is removed from each listed
                // node; with several, each node is asked to drop one unit.
                int qty2 = existingItems.Count() == 1 ? (removeQty - (Qty * 12)) : 1;
                baseRule.SetFailedQtyForRemoveList(removeQty - (Qty * 12));
                foreach (var node in total.LibYearInstMonth)
                {
                    baseRule.AppendToRemoveList(node.Node, qty2);
                }
            }
            else
            {
                int removeQty = total.Int32Qty;
                if (msg == null)
                {
                    msg = Utils.GetErrorMessageForMaxRule(Qty, removeQty, locator.GroupName);
                }
                baseRule.SetErrorMsg(msg);
                baseRule.SetRuleTitle(msg);
                // Same split as the month branch, in plain units: e.g. Qty 3, total 5 and one item
                // removes 2.
                int qty2 = existingItems.Count() == 1 ? (removeQty - Qty) : 1;
                baseRule.SetFailedQtyForRemoveList(removeQty - Qty);
                // When OriginlList is null, only the message, title and failed quantity are set.
                if (total.OriginlList != null)
                {
                    foreach (var node in total.OriginlList)
                    {
                        baseRule.AppendToRemoveList(node.Node, qty2);
                    }
                }
            }
        }

        public override bool CheckOptions(List<Option> options)
        {
            if (this.locator == null || options == null)
            {
                return true;
            }

            List<Device> existitems = new List<Device>();
            double existQty = Utils.GetQtyInfoTotal(this.locator, ThisDevice, existitems).DoubleQty;
            // Remaining room; zero or negative means the cap is already reached.
            double diffqty = Qty - existQty;
            int interval = 1;
            // Groups existing items by product id with summed quantities, looked up below for the
            // option's product.
            Dictionary<int, Satistics> map = existitems.GroupBy(cur => cur.ProductID).ToDictionary(cur => cur.Key, cur => new Satistics { Qty = cur.Sum(cur1 => cur1.Int32Quantity), Items = cur });
       

            foreach (var option in options)
            {
                if (this.locator.IsMatch(option))
                {
                    Device device = option.OptionalDevice;
                    if (device != null)
                    {
                        // if the max-allowed quantity is not yet reached.
                        if (diffqty > 0)
                        {
                            option.IsValid = true;
                            if (interval > 0)
                            {
                                if (option.MaximumQuantityAllowed == -1)
                                {
                                    // -1 means no cap is set yet, so the remaining room is used,
                                    // truncated; e.g. Qty 10 with 7.5 present allows 2.
                                    option.MaximumQuantityAllowed = (int)(diffqty / interval);
                                }
                                else
                                {
                                    // Another rule may already have set a cap; the tighter of the
                                    // two is kept.
                                    option.MaximumQuantityAllowed = Math.Min(option.MaximumQuantityAllowed, (int)(diffqty / interval));
                                }
                            }
                        }
                        else
                        {

                            Satistics satistics = null;
                            int qty = 1;
                            if (map.TryGetValue(device.ProductID, out satistics))
                            {
                                qty = satistics.Qty;
                            }
                            option.AddFailedRuleDescriptor(this.GetType().Name);
                            option.IsValid = false;
                            option.ErrorMessages = new string[] { Utils.GetOptionErrorForMaxRule(device, this.locator.GroupName) }.ToList();
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Per-product totals: the summed quantity and the devices that make it up.
        /// </summary>
        private class Satistics
        {
            internal int Qty;
            internal IEnumerable<Device> Items;
        }
    }
}
